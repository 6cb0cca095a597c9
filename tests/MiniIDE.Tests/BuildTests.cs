/*
 * xUnit tests that drive project builds end to end through the IDE's own objects. Each test takes
 * a fresh folder from TestEnv.Start and creates a project from "file|content" strings. It then
 * calls Build, Rebuild or BuildSolution and waits with TestEnv.WaitForDone for the build log. Only
 * then does it check the log text, the written makefile and the output.ihx file. Message boxes are
 * answered in advance through TestEnv.AnswerMessage, which collects their texts into a list so the
 * tests can compare them.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using NormeMex;
using Xunit;

namespace MiniIDE.Tests
{
	public class BuildTests
	{
		/// <summary>
		/// The text before the pipe is the file name and the rest is its content; the endless loop
		/// on a global counter makes a complete program, and other tests reuse it.
		/// </summary>
		public const string Main = "main.c|#include <stdint.h>\nuint8_t count;\nvoid main(void)\n{\n\twhile(1) count++;\n}\n";

		[Fact]
		public void BuildWritesTheMakefileRunsMakeAndEndsWithDone()
		{
			string folder = TestEnv.Start();
			IDEProject project = TestEnv.NewProject(folder, "blink", Main);
			project.Build();
			string log = TestEnv.WaitForDone();
			Assert.Contains("sdcc -mmcs51 --model-small", log);
			Assert.True(File.Exists(folder + "output.ihx"), log);
			string makefile = File.ReadAllText(folder + "blink_makefile");
			// The makefile carries one rule per source file, building its .rel object from the .c
			// file.
			Assert.Contains("$(basename main.c).rel: main.c", makefile);
			Assert.Contains("--code-size 0x8000", makefile);
		}

		[Fact]
		public void BuildRefusesAProjectWithoutSources()
		{
			string folder = TestEnv.Start();
			IDEProject project = TestEnv.NewProject(folder, "empty");
			List<string> messages = new List<string>();
			TestEnv.AnswerMessage(messages, DialogResult.OK);
			project.Build();
			// The expected text keeps the message's three trailing spaces, so Equal must match
			// them exactly; the refusal also means no makefile is written.
			Assert.Equal("Can't Build, no source files   ", messages[0]);
			Assert.False(File.Exists(folder + "empty_makefile"));
		}

		[Fact]
		public void CompilerErrorOpensTheFileAtItsLine()
		{
			string folder = TestEnv.Start();
			IDEProject project = TestEnv.NewProject(folder, "bad", "bad.c|int x;\nvoid main(void)\n{\n\tx = 1;\n\ty = 2;\n}\n");
			project.Build();
			string log = TestEnv.WaitForDone();
			Assert.Contains("bad.c:5: error 20: Undefined identifier 'y'", log);
			ListView list = (ListView)TestEnv.Get(frmMainMDI.instance.compilerLog, "LstCompilerMsg");
			foreach (ListViewItem item in list.Items)
				item.Selected = item.Text.StartsWith("bad.c:5:");
			TestEnv.Call(frmMainMDI.instance.compilerLog, "LstCompilerMsg_DoubleClick", null, System.EventArgs.Empty);
			frmEditSource editor = (frmEditSource)frmMainMDI.instance.ActiveMdiChild;
			Assert.Equal(folder + "bad.c", editor.Text);
			// The whole line, including its line break, is selected in the opened editor.
			Assert.Equal("\ty = 2;\n", editor.editor.ActiveTextAreaControl.SelectionManager.SelectedText);

			// A row logged before a compiler message leaves that message opening its line.
			frmMainMDI.instance.compilerLog.ClearMessages();
			frmMainMDI.instance.compilerLog.LogMessage("disk full", true);
			frmMainMDI.instance.compilerLog.LogMessage("bad.c:3: error 1: syntax", false);
			list.Items[1].Selected = true;
			TestEnv.Call(frmMainMDI.instance.compilerLog, "LstCompilerMsg_DoubleClick", null, System.EventArgs.Empty);
			Assert.Equal("{\n", editor.editor.ActiveTextAreaControl.SelectionManager.SelectedText);

			// Save As on a file opened from the message pane replaces its own entry.
			project.fileManager.SaveAsFile("fixed.c", folder + "fixed.c");
			Assert.Equal("fixed.c", project.fileManager.GetFileName(1, 0));

			// Output handed over whole: its first line counts, and a line whose line piece is not
			// a number does not end the list.
			string warning = "bad.c:main: warning 85: in function main unreferenced local variable : 'z'";
			frmMainMDI.instance.compilerLog.ShowMessage(warning + System.Environment.NewLine + "bad.c:5: error 20: Undefined identifier 'y'");
			// The input is split on Environment.NewLine, while TestEnv.Messages ends every row
			// with "\n"; both rows appearing shows the warning was not taken as the end.
			Assert.Equal(warning + "\nbad.c:5: error 20: Undefined identifier 'y'\n", TestEnv.Messages());
		}

		[Fact]
		public void RebuildCleansAndCompilesAgain()
		{
			// The project folder's name contains a space, so the build commands must work with
			// such a path.
			string folder = TestEnv.Start() + "my project" + Path.DirectorySeparatorChar;
			Directory.CreateDirectory(folder);
			IDEProject project = TestEnv.NewProject(folder, "blink", Main);
			project.Build();
			TestEnv.WaitForDone();
			// Overwriting main.sym with "stale" and checking it differs afterwards shows Rebuild
			// regenerates outputs instead of keeping existing ones.
			File.WriteAllText(folder + "main.sym", "stale");
			project.Rebuild();
			string log = TestEnv.WaitForDone();
			// "-c main.c" in the log shows main.c was compiled again and not skipped as up to
			// date.
			Assert.Contains("-c main.c", log);
			Assert.NotEqual("stale", File.ReadAllText(folder + "main.sym"));
			Assert.True(File.Exists(folder + "output.ihx"));
		}

		[Fact]
		public void BuildSolutionBuildsEveryProjectIntoOneLogAndSkipsOnesWithoutSources()
		{
			string folder = TestEnv.Start();
			foreach (string name in new[] { "first", "second", "empty" })
				Directory.CreateDirectory(folder + name);
			string sep = Path.DirectorySeparatorChar.ToString();
			TestEnv.NewProject(folder + "first" + sep, "first", Main);
			TestEnv.NewProject(folder + "second" + sep, "second", Main);
			TestEnv.NewProject(folder + "empty" + sep, "empty");
			List<string> messages = new List<string>();
			TestEnv.AnswerMessage(messages, DialogResult.OK);
			IDEWorkSpace.SingleInstance.BuildSolution();
			string log = TestEnv.WaitForDone();
			// The project without sources is reported in a message box and left out of the shared
			// log, while the others still build.
			Assert.Equal("Can't build for the project empty, no source files", messages[0]);
			Assert.Contains("~~..~~ Compiling....first", log);
			Assert.Contains("~~..~~ Compiling....second", log);
			Assert.DoesNotContain("Compiling....empty", log);
			Assert.True(File.Exists(folder + "first" + sep + "output.ihx"), log);
			Assert.True(File.Exists(folder + "second" + sep + "output.ihx"), log);

			// A file added to a project that is not the active one is built with it.
			IDEWorkSpace.SingleInstance.CurrentProjectIndex = 1;
			File.WriteAllText(folder + "second" + sep + "util.c", "int util;\n");
			IDEWorkSpace.SingleInstance.ProjectInstance(1).fileManager.OpenFile("util.c", folder + "second" + sep + "util.c");
			// A fresh answer is queued because the empty project is still reported on this second
			// solution build.
			TestEnv.AnswerMessage(messages, DialogResult.OK);
			IDEWorkSpace.SingleInstance.BuildSolution();
			Assert.Contains("-c util.c", TestEnv.WaitForDone());
		}

		[Fact]
		public void MakefileIsWrittenAgainOnlyAfterAChange()
		{
			string folder = TestEnv.Start();
			IDEProject project = TestEnv.NewProject(folder, "blink", Main);
			project.Build();
			TestEnv.WaitForDone();
			System.DateTime old = new System.DateTime(2000, 1, 1);
			// Moving the makefile's write time back lets the test tell whether a later Build
			// rewrote the file.
			File.SetLastWriteTime(folder + "blink_makefile", old);
			project.Build();
			// make finds nothing to do and the write time is unchanged, so an unchanged project
			// does not regenerate its makefile.
			Assert.Contains("Nothing to be done", TestEnv.WaitForDone());
			Assert.Equal(old, File.GetLastWriteTime(folder + "blink_makefile"));

			File.WriteAllText(folder + "util.c", "int util;\n");
			project.fileManager.currentDirectoryIndex = 1;
			project.fileManager.OpenFile("util.c", folder + "util.c");
			project.Build();
			TestEnv.WaitForDone();
			// Adding a source counts as a change, so this Build writes the makefile again with a
			// rule for util.c.
			Assert.Contains("$(basename util.c).rel: util.c", File.ReadAllText(folder + "blink_makefile"));

			File.SetLastWriteTime(folder + "blink_makefile", old);
			// ForceMakeFileGen makes the next Build rewrite the makefile with no project change,
			// and main.c is compiled again.
			IDEWorkSpace.SingleInstance.ForceMakeFileGen();
			project.Build();
			Assert.Contains("-c main.c", TestEnv.WaitForDone());
			Assert.NotEqual(old, File.GetLastWriteTime(folder + "blink_makefile"));
		}
	}
}
