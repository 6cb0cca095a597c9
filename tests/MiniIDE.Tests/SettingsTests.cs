/*
 * Opens the project settings dialog and the compiler-path dialog, both modal, and works them from
 * WhenShown callbacks that run inside their message loops. The tests check one tab per setting
 * group, Apply writing values into the .dpr, and refusal of out-of-range or malformed values with
 * the file left as it was. They also check that a compiler install path is stored and can be read
 * back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using NormeMex;
using Xunit;

namespace MiniIDE.Tests
{
	public class SettingsTests
	{
		/// <summary>
		/// Finds a text box by name among the direct children of each settings tab, and returns
		/// null when no tab holds one.
		/// </summary>
		static TextBox Box(frmConfigDlg dialog, string name)
		{
			foreach (TabPage page in ((TabControl)TestEnv.Get(dialog, "tabSetting")).TabPages)
				foreach (Control control in page.Controls)
					if (control.Name == name)
						return (TextBox)control;
			return null;
		}

		[Fact]
		public void SettingsShowOneTabPerGroupAndApplySavesHexValues()
		{
			string folder = TestEnv.Start();
			IDEProject project = TestEnv.NewProject(folder, "blink");
			// Cleared first, so the later assert shows that it was Apply that set the flag.
			project.settingChnged = false;
			List<string> tabs = new List<string>();
			TestEnv.WhenShown("frmConfigDlg", delegate(Form form)
			{
				frmConfigDlg dialog = (frmConfigDlg)form;
				foreach (TabPage page in ((TabControl)TestEnv.Get(dialog, "tabSetting")).TabPages)
					tabs.Add(page.Text);
				// CodeSize keeps its hex as typed, decimal 255 for XramSize is saved as 0xFF, and
				// IramSize keeps 200 in decimal.
				Box(dialog, "CodeSize").Text = "0x1F";
				Box(dialog, "XramSize").Text = "255";
				Box(dialog, "IramSize").Text = "200";
				TestEnv.Call(dialog, "btnApply_Click", null, EventArgs.Empty);
			});
			project.ShowSettings();
			Assert.Equal(new[] { "Compiler", "Output", "Memory" }, tabs);
			Assert.True(project.settingChnged);
			string dpr = File.ReadAllText(folder + "blink.dpr");
			Assert.Contains("Name=\"CodeSize\" Value=\"0x1F\"", dpr);
			Assert.Contains("Name=\"XramSize\" Value=\"0xFF\"", dpr);
			Assert.Contains("Name=\"IramSize\" Value=\"200\"", dpr);
		}

		[Fact]
		public void SettingsRefuseOutOfRangeAndIllegalValuesAndCancelChangesNothing()
		{
			string folder = TestEnv.Start();
			IDEProject project = TestEnv.NewProject(folder, "blink");
			List<string> messages = new List<string>();
			TestEnv.WhenShown("frmConfigDlg", delegate(Form form)
			{
				frmConfigDlg dialog = (frmConfigDlg)form;
				// CodeSize is reset to the valid 0x8000 before each entry, so each Apply fails
				// only on the one bad value and shows one message. The bad values are 0x20000 out
				// of range, 0xZZ not a number, and IramSize 100 out of range.
				foreach (string[] entry in new[] { new[] { "CodeSize", "0x20000" }, new[] { "CodeSize", "0xZZ" }, new[] { "IramSize", "100" } })
				{
					Box(dialog, "CodeSize").Text = "0x8000";
					Box(dialog, entry[0]).Text = entry[1];
					TestEnv.AnswerMessage(messages, DialogResult.OK);
					TestEnv.Call(dialog, "btnApply_Click", null, EventArgs.Empty);
				}
				TestEnv.Call(dialog, "btnCancel_Click", null, EventArgs.Empty);
			});
			string before = File.ReadAllText(folder + "blink.dpr");
			project.ShowSettings();
			Assert.Equal(new[] { "CodeSize is not within the range", "CodeSize contains illegal value", "IramSize is not within the range" }, messages);
			Assert.Equal(before, File.ReadAllText(folder + "blink.dpr"));
			// The project's in-memory variable also keeps its default of 256.
			Assert.Equal("256", ((IDEVar)project.VarMap["IramSize"]).varValue);

			// Settings shown once the caller has returned give the message pane back on closing.
			TestEnv.WhenShown("frmConfigDlg", delegate(Form form) { TestEnv.Call(form, "btnCancel_Click", null, EventArgs.Empty); });
			project.ShowSettings1();
			TestEnv.WaitUntil(delegate { return frmMainMDI.instance.compilerLog.Enabled; });
			Assert.True(frmMainMDI.instance.compilerLog.Enabled);
		}

		[Fact]
		public void CompilerPathIsShownRefusedWhenEmptyAndRecordedUnderTheNameTheBuildReads()
		{
			// Start records /usr as the sdcc install path, and that is what the dialog shows
			// first.
			TestEnv.Start();
			List<string> shown = new List<string>();
			List<string> messages = new List<string>();
			TestEnv.WhenShown("frmCmpInfo", delegate(Form dialog)
			{
				TextBox path = (TextBox)TestEnv.Get(dialog, "txtCmpPath");
				shown.Add(path.Text);
				path.Text = "";
				TestEnv.AnswerMessage(messages, DialogResult.OK);
				// An empty path is refused with a message, and the second OK then stores
				// /opt/sdcc.
				TestEnv.Call(dialog, "cmdOk_Click", null, EventArgs.Empty);
				path.Text = "/opt/sdcc";
				TestEnv.Call(dialog, "cmdOk_Click", null, EventArgs.Empty);
			});
			MenuItem sdcc = ((MenuItem)TestEnv.Get(frmMainMDI.instance, "menuItemCmpPath")).MenuItems[0];
			TestEnv.Call(frmMainMDI.instance, "CompilerPathClick", sdcc, EventArgs.Empty);
			Assert.Equal("/usr", shown[0]);
			Assert.Equal("Please select the compiler path ", messages[0]);
			Assert.Equal("/opt/sdcc", frmMainMDI.instance.GetCompilerInstallPath("sdcc"));
		}
	}
}
