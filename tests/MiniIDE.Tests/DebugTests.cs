/*
 * Tests for handing a built project to the board debugger and coming back. Built compiles the
 * shared program and waits for the log, so output.ihx exists. Debug then writes a .mmprj project
 * file, hides the main window and shows the debugger window. The tests find that window by name
 * with TestEnv.OpenForm and read it through reflection, because they hold it only as a Form.
 * Closing it brings the main window back with the debugger's bounds. Other tests cover menu state,
 * command-line Run and DownLoad output, and the help windows.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using NormeMex;
using Xunit;

namespace MiniIDE.Tests
{
	public class DebugTests
	{
		/// <summary>
		/// Debug and the Run and DownLoad commands need the object file, so tests that use them
		/// start from this built project.
		/// </summary>
		static IDEProject Built(string folder)
		{
			IDEProject project = TestEnv.NewProject(folder, "blink", BuildTests.Main);
			project.Build();
			TestEnv.WaitForDone();
			return project;
		}

		[Fact]
		public void DebugWritesTheDebuggerProjectHandsOverAndComesBackAtTheDebuggersPlace()
		{
			string folder = TestEnv.Start();
			IDEProject project = Built(folder);
			project.Debug();
			string mmprj = File.ReadAllText(folder + "blink.mmprj");
			Assert.Contains("<Project Name=\"blink\"/>", mmprj);
			// The object file path is written as an absolute path made from the project folder.
			Assert.Contains("<ObjectFile Path=\"" + folder + "output.ihx\"/>", mmprj);
			Form debugger = TestEnv.OpenForm("MMMainForm");
			Assert.True(debugger.Visible);
			Assert.False(frmMainMDI.instance.Visible);
			Assert.Contains("<Device Name=\"xc888\"/>", (string)debugger.GetType().GetProperty("ProjectText").GetValue(debugger, null));
			Assert.Equal("No target board is attached", debugger.GetType().GetProperty("Status").GetValue(debugger, null));

			debugger.SetBounds(40, 30, 640, 480);
			// MMMainForm cancels this user close and raises its stop event, after which the IDE
			// hides the window instead of closing it.
			debugger.Close();
			Assert.True(frmMainMDI.instance.Visible);
			Assert.False(debugger.Visible);
			// The bounds set on the debugger window are taken over by the main window when it
			// comes back.
			Assert.Equal(new System.Drawing.Rectangle(40, 30, 640, 480), frmMainMDI.instance.Bounds);
		}

		[Fact]
		public void SecondDebugRewritesTheProjectFileButKeepsTheUsersLines()
		{
			string folder = TestEnv.Start();
			IDEProject project = Built(folder);
			project.Debug();
			TestEnv.OpenForm("MMMainForm").Close();
			// The port line and the project name are both edited, so the next Debug can be shown
			// to keep the first and reset the second.
			string edited = File.ReadAllText(folder + "blink.mmprj").Replace("/dev/ttyS0", "/dev/ttyUSB1").Replace("\"blink\"", "\"old\"");
			File.WriteAllText(folder + "blink.mmprj", edited);
			project.Debug();
			TestEnv.OpenForm("MMMainForm").Close();
			string mmprj = File.ReadAllText(folder + "blink.mmprj");
			// The user's port survives the rewrite, while the project name is written back as
			// blink.
			Assert.Contains("<Connection Port=\"/dev/ttyUSB1\" />", mmprj);
			Assert.Contains("<Project Name=\"blink\"/>", mmprj);
		}

		[Fact]
		public void DebugOfAProjectNotBuiltSaysTheObjectFileIsMissing()
		{
			string folder = TestEnv.Start();
			IDEProject project = TestEnv.NewProject(folder, "blink", BuildTests.Main);
			List<string> messages = new List<string>();
			TestEnv.AnswerMessage(messages, DialogResult.OK);
			project.Debug();
			// Without a build there is no object file, so Debug stops at this message and the main
			// window stays visible.
			Assert.Equal("Object file does not exist for this project", messages[0]);
			Assert.True(frmMainMDI.instance.Visible);
		}

		[Fact]
		public void DebugItemsFollowTheCompilersDebugSupport()
		{
			string folder = TestEnv.Start();
			IDEProject project = TestEnv.NewProject(folder, "blink");
			frmMainMDI.instance.UpdateMenuAfterWorkSpace();
			Assert.True(project.debugSupported);
			Assert.True(frmMainMDI.instance.menuItemDebug.Enabled);
			// After debugSupported is turned off, updating for project 0 disables Debug and Run
			// and changes the toolbar tooltip.
			project.debugSupported = false;
			frmMainMDI.instance.UpdateDebugMenuItems(0);
			Assert.False(frmMainMDI.instance.menuItemDebug.Enabled);
			Assert.False(frmMainMDI.instance.menuItemRun.Enabled);
			Assert.Equal("Debug not supported for the present Active Project", frmMainMDI.instance.tbButtonDebug.ToolTipText);
		}

		[Fact]
		public void RunAndDownloadStreamTheCommandLineDebuggersOutput()
		{
			string folder = TestEnv.Start();
			IDEProject project = Built(folder);
			project.ExcecuteDbgCmds("Run");
			string log = TestEnv.WaitForDone();
			Assert.Contains("MiniMonCL> project " + folder + "blink.mmprj", log);
			Assert.Contains("Project " + folder + "blink.mmprj loaded", log);
			Assert.Contains("MiniMonCL> run", log);
			// Run sends the project command and then run, and each command is echoed after the
			// "MiniMonCL> " prompt in the log.
			Assert.Contains("No target board is attached", log);
			project.ExcecuteDbgCmds("DownLoad");
			log = TestEnv.WaitForDone();
			Assert.Contains("Object file " + folder + "output.ihx ready", log);
			// DownLoad loads the project and the object file but sends no run command.
			Assert.DoesNotContain("MiniMonCL> run", log);
		}

		[Fact]
		public void HelpMenuOffersTheCompilersHelpAndOpensItsAddress()
		{
			string folder = TestEnv.Start();
			TestEnv.NewProject(folder, "blink");
			frmMainMDI.instance.UpdateHelpMenuItems(0);
			// The Help menu is taken by its position, index 4, so reordering the main menu breaks
			// this test; of its three items, index 1 is the compiler's manual.
			MenuItem help = frmMainMDI.instance.mainMenuIDE.MenuItems[4];
			Assert.Equal(3, help.MenuItems.Count);
			Assert.Equal("SDCC User Manual", help.MenuItems[1].Text);
			TestEnv.Call(frmMainMDI.instance, "HelpMenuHandler", help.MenuItems[1], System.EventArgs.Empty);
			Form window = TestEnv.OpenForm("HelpWin");
			// The browser control's Text holds the address that was last passed to Navigate.
			Assert.Equal("https://sdcc.sourceforge.net/doc/sdccman.pdf", ((Control)TestEnv.Get(window, "axWebBrowser")).Text);
			window.Close();
			TestEnv.Call(frmMainMDI.instance, "UserManual_Help", null, System.EventArgs.Empty);
			window = TestEnv.OpenForm("HelpWin");
			string manual = ((Control)TestEnv.Get(window, "axWebBrowser")).Text;
			Assert.Equal("MiniIDE_User_Manual.pdf", Path.GetFileName(manual));
			// The IDE's own manual is opened from a local PDF file that must exist on disk.
			Assert.True(File.Exists(manual));
			window.Close();
		}
	}
}
