/*
 * Runs the workspace and project life cycle through IDEWorkSpace, the main window and its tree:
 * saving, closing and reopening a workspace with its active project, and restoring editor windows
 * when the window starts on a workspace. It also covers a new .dpr's contents, the new-project
 * dialog's checks, switching and removing projects, and adding, renaming and removing files. Tree
 * nodes nest workspace, project, directory and file, using the fileManager's indexes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using NormeMex;
using Xunit;

namespace MiniIDE.Tests
{
	public class WorkspaceTests
	{
		/// <summary>
		/// The tree control is a private field of the workspace pane, so it is reached by
		/// reflection.
		/// </summary>
		static TreeView Tree()
		{
			return (TreeView)TestEnv.Get(frmMainMDI.instance.tree, "TvwTree");
		}

		[Fact]
		public void WorkspaceIsSavedReopenedWithItsProjectsAndClosed()
		{
			string folder = TestEnv.Start();
			TestEnv.NewProject(folder, "blink", BuildTests.Main);
			Directory.CreateDirectory(folder + "other");
			TestEnv.NewProject(folder + "other" + Path.DirectorySeparatorChar, "second");
			// The second project is made active before saving, so the reopened workspace can be
			// checked for it.
			frmMainMDI.instance.tree.SetActiveProject(1);
			IDEWorkSpace.SingleInstance.SaveWorkSpace();
			frmMainMDI.instance.CloseWorksSpace();
			Assert.True(File.Exists(folder + "ws.dop"));
			// Closing leaves a placeholder node spelled with a capital E, unlike the one a new
			// main window shows.
			Assert.Equal("WorkSpace Does'nt Exist", Tree().Nodes[0].Text);
			Assert.Equal(0, IDEWorkSpace.SingleInstance.ProjectCount);

			IDEWorkSpace.SingleInstance.OpenExistingWorkSpace("ws", folder + "ws.dws");
			// Reopening loads the projects, but the tree is built separately by the private
			// FrameWsTree.
			TestEnv.Call(frmMainMDI.instance, "FrameWsTree", "ws");
			Assert.Equal(2, IDEWorkSpace.SingleInstance.ProjectCount);
			IDEProject blink = IDEWorkSpace.SingleInstance.ProjectInstance(0);
			Assert.Equal(folder + "main.c", blink.fileManager.GetFilePath(1, 0));
			Assert.Equal(folder + "other" + Path.DirectorySeparatorChar + "second.dpr", IDEWorkSpace.SingleInstance.ProjectInstance(1).ProjectPath);
			Assert.True(IDEWorkSpace.SingleInstance.ProjectInstance(1).bActiveProj);
			Assert.True(Tree().Nodes[0].Nodes[1].NodeFont.Bold);
			// This is the workspace node, then project 0, directory 1 and file 0, the same place
			// as GetFilePath(1, 0).
			Assert.Equal("main.c", Tree().Nodes[0].Nodes[0].Nodes[1].Nodes[0].Text);
		}

		[Fact]
		public void StartingWithAWorkspaceReopensItsEditorWindows()
		{
			string folder = TestEnv.Start();
			IDEProject project = TestEnv.NewProject(folder, "blink", BuildTests.Main);
			project.fileManager.currentFileIndex = 0;
			project.fileManager.OpenSelectedFileForEditing();
			frmEditSource editor = (frmEditSource)frmMainMDI.instance.ActiveMdiChild;
			editor.SetBounds(30, 20, 500, 300);
			editor.editor.ActiveTextAreaControl.TextArea.InsertString("x");
			// The edit makes closing ask to save; answering No leaves main.c as it was, and the
			// window's bounds still come back on restart.
			TestEnv.AnswerMessage(new List<string>(), DialogResult.No);
			frmMainMDI.instance.CloseWorksSpace();
			frmMainMDI.instance.Dispose();

			// Starting on a workspace path reopens it and its editors at their saved bounds once
			// the window has shown and events have run.
			frmMainMDI.instance = new frmMainMDI(folder + "ws.dws", new Size(23, 23), new Point(23));
			frmMainMDI.instance.Show();
			Application.DoEvents();
			Assert.Equal(1, IDEWorkSpace.SingleInstance.ProjectCount);
			Form reopened = frmMainMDI.instance.MdiChildren[0];
			Assert.Equal(folder + "main.c", reopened.Text);
			Assert.Equal(new Rectangle(30, 20, 500, 300), reopened.Bounds);
			// Put back so that later tests in the run start with the flag false.
			IDECommon.Common.calledFromOtherAppliation = false;
		}

		[Fact]
		public void NewProjectWritesItsFoldersAndVariables()
		{
			string folder = TestEnv.Start();
			// Answering Yes to the start-up file offer adds _startup.c to the project.
			TestEnv.NewProject(folder, "blink", DialogResult.Yes);
			Assert.True(File.Exists(folder + "_startup.c"));
			XmlDocument dpr = new XmlDocument();
			dpr.Load(folder + "blink.dpr");
			Assert.Equal("_startup.c", dpr.SelectSingleNode("/Project/Directory[Name='Source Files']/File/@Path").Value);
			XmlNodeList names = dpr.SelectNodes("/Project/Directory/Name");
			Assert.Equal(new[] { "Header Files", "Source Files", "Resource Files" }, new[] { names[0].InnerText, names[1].InnerText, names[2].InnerText });
			Assert.Equal("sdcc", dpr.SelectSingleNode("/Project/Compiler").InnerText);
			Assert.Equal("xc888", dpr.SelectSingleNode("/Project/Target").InnerText);
			Assert.Equal("--model-small", dpr.SelectSingleNode("/Project/Var[@Name='MemModel']/@Value").Value);
			Assert.Equal("0x8000", dpr.SelectSingleNode("/Project/Var[@Name='CodeSize']/@Value").Value);
		}

		[Fact]
		public void NewProjectDialogRefusesBadNamesAndMissingFoldersAndAsksBeforeOverwriting()
		{
			string folder = TestEnv.Start();
			File.WriteAllText(folder + "blink.dpr", "");
			frmNewProjectDlg dialog = new frmNewProjectDlg();
			List<string> messages = new List<string>();
			// Each case shows one message box, so one answer is queued per click: a name with a
			// space, a folder that does not exist, and a name whose .dpr is already there, whose
			// overwrite is declined.
			foreach (string[] entry in new[] { new[] { "my proj", folder }, new[] { "blink", folder + "missing" }, new[] { "blink", folder } })
			{
				((TextBox)TestEnv.Get(dialog, "txtPrjName")).Text = entry[0];
				((TextBox)TestEnv.Get(dialog, "txtPrjDir")).Text = entry[1];
				TestEnv.AnswerMessage(messages, DialogResult.No);
				TestEnv.Call(dialog, "btnSaveBtn_Click", null, EventArgs.Empty);
			}
			Assert.Equal(new[] { "Invalid project name                         ", "Specified directory does'nt exist", "Project already exists, do you want to overwrite" }, messages);
			Assert.True(dialog.isCancelled);
			Assert.Equal("sdcc", ((ComboBox)TestEnv.Get(dialog, "cboCompilerName")).Text);
		}

		[Fact]
		public void SecondProjectCanBeMadeActiveAndRemoved()
		{
			string folder = TestEnv.Start();
			// The workspace is already made here, so NewProject adds to it rather than creating
			// ws.dws itself.
			TestEnv.Call(frmMainMDI.instance, "CreateNewWorkSpace", folder + "ws.dws", "ws");
			TestEnv.NewProject(folder, "blink");
			File.Copy(folder + "blink.dpr", folder + "second.dpr");
			File.Copy(folder + "blink.dpr", folder + "third.dpr");
			IDEWorkSpace.SingleInstance.AddExistingProject("second", folder + "second.dpr", "Yes");
			IDEWorkSpace.SingleInstance.AddExistingProject("third", folder + "third.dpr", "No");
			TestEnv.Call(frmMainMDI.instance, "FrameWsTree", "ws");
			frmMainMDI.instance.tree.SetActiveProject(1);
			Assert.Equal(1, IDEWorkSpace.SingleInstance.ActiveProjectIndex);
			Assert.True(Tree().Nodes[0].Nodes[1].NodeFont.Bold);
			Assert.False(Tree().Nodes[0].Nodes[0].NodeFont.Bold);

			Tree().SelectedNode = Tree().Nodes[0].Nodes[0];
			// Project 0 is the selected node. Removing it leaves second active and rewrites the
			// workspace file without blink.dpr.
			frmMainMDI.instance.RemoveProject();
			Assert.Equal(2, IDEWorkSpace.SingleInstance.ProjectCount);
			Assert.Equal("second", IDEWorkSpace.SingleInstance.ActiveProject.ProjectName);
			Assert.DoesNotContain("blink.dpr", File.ReadAllText(folder + "ws.dws"));
			Assert.Equal(2, Tree().Nodes[0].Nodes.Count);
		}

		[Fact]
		public void FilesAreAddedOpenedRenamedAndRemovedThroughTheTree()
		{
			string folder = TestEnv.Start();
			IDEProject project = TestEnv.NewProject(folder, "blink", BuildTests.Main);
			Assert.Contains("Path=\"main.c\"", File.ReadAllText(folder + "blink.dpr"));
			TestEnv.Call(frmMainMDI.instance, "FrameWsTree", "ws");
			Tree().SelectedNode = Tree().Nodes[0].Nodes[0].Nodes[1].Nodes[0];
			// The double-click handler is private and gets no sender here; it opens the selected
			// file node in an editor titled with the file's full path.
			TestEnv.Call(frmMainMDI.instance.tree, "TvwTree_DoubleClick", null, EventArgs.Empty);
			Assert.Equal(folder + "main.c", frmMainMDI.instance.ActiveMdiChild.Text);

			// What File > Save As does with the name its dialog returns.
			frmEditSource editor = (frmEditSource)frmMainMDI.instance.ActiveMdiChild;
			editor.editor.ActiveTextAreaControl.TextArea.InsertString("int a;\n");
			// SaveAsFile writes the file under the new name and clears the editor's changed flag.
			// The tree label is updated separately, using the editor's project, directory and file
			// indexes.
			project.fileManager.SaveAsFile("renamed.c", folder + "renamed.c");
			Assert.False(editor.ContentChanged);
			frmMainMDI.instance.tree.ChangeNodeText("renamed.c", editor.prjIndex, editor.treeDirIndex, editor.treeFileIndex);
			project.SaveProject();
			Assert.True(File.Exists(folder + "renamed.c"));
			Assert.Equal("renamed.c", project.fileManager.GetFileName(1, 0));
			Assert.Equal("renamed.c", Tree().Nodes[0].Nodes[0].Nodes[1].Nodes[0].Text);
			// The editor now watches the new file.
			File.WriteAllText(folder + "renamed.c", "int b;\n");
			TestEnv.WaitUntil(delegate { return editor.editor.Text == "int b;\n"; });
			Assert.Equal("int b;\n", editor.editor.Text);

			// The renamed file's node is still selected. RemoveFile takes it out of directory 1
			// and writes the .dpr itself, with no SaveProject call after it.
			frmMainMDI.instance.RemoveFile();
			Assert.Equal(0, project.fileManager.FileCount(1));
			Assert.DoesNotContain("renamed.c", File.ReadAllText(folder + "blink.dpr"));
		}
	}
}
