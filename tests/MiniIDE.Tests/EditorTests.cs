/*
 * Drives frmEditSource windows inside the main MDI window. Open writes the file and shows an
 * editor on it, and Type inserts text at the caret the way a user edit would. The tests cover the
 * unsaved-changes star, saving, reloading after an outside change, closing with its save prompt,
 * the numbered edit operations, the caret in the status bar, and find and replace.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using NormeMex;
using Xunit;

namespace MiniIDE.Tests
{
	public class EditorTests
	{
		static frmEditSource Open(string folder, string text)
		{
			File.WriteAllText(folder + "main.c", text);
			frmEditSource editor = new frmEditSource(folder + "main.c", 1);
			editor.MdiParent = frmMainMDI.instance;
			editor.Show();
			return editor;
		}

		static void Type(frmEditSource editor, string text)
		{
			// The caret starts at offset 0, so typed text goes in front: typing "int b;\n" into
			// "int a;\n" saves as "int b;\nint a;\n".
			editor.editor.ActiveTextAreaControl.TextArea.InsertString(text);
		}

		[Fact]
		public void EditingMarksTheTitleSaveWritesAndClosingAsksToSave()
		{
			string folder = TestEnv.Start();
			TestEnv.NewProject(folder, "blink");
			frmEditSource editor = Open(folder, "int a;\n");
			Assert.Equal(folder + "main.c", editor.Text);
			Type(editor, "int b;\n");
			Assert.Equal(folder + "main.c*", editor.Text);
			editor.SaveFile();
			Assert.Equal("int b;\nint a;\n", File.ReadAllText(folder + "main.c"));
			Assert.Equal(folder + "main.c", editor.Text);

			// A change made outside the editor is read back in.
			File.WriteAllText(folder + "main.c", "int c;\n");
			TestEnv.WaitUntil(delegate { return editor.editor.Text == "int c;\n"; });
			Assert.Equal("int c;\n", editor.editor.Text);
			Assert.Equal(folder + "main.c", editor.Text);

			// Opening the file again, with changes unsaved, brings its editor to the front.
			Type(editor, "x");
			// Mono's file dialog opens in the folder it last showed; it is pointed at this one.
			typeof(Form).Assembly.GetType("System.Windows.Forms.MWFConfig").GetMethod("SetValue").Invoke(null, new object[] { "FileDialog", "LastFolder", folder });
			// The timer set up here fires inside the modal file dialog's message loop, which lets
			// the dialog be answered while OpenFileFromMenuAndToolBar waits for it.
			TestEnv.WhenShown("DialogForm", delegate(Form dialog)
			{
				// Mono's file dialog: its file name box and its Open button.
				dialog.Controls[7].Text = folder + "main.c";
				((Button)dialog.Controls[2]).PerformClick();
			});
			frmMainMDI.instance.OpenFileFromMenuAndToolBar();
			// There is still one child, so opening a file that is already open reuses its editor
			// rather than adding another.
			Assert.Single(frmMainMDI.instance.MdiChildren);

			List<string> messages = new List<string>();
			TestEnv.AnswerMessage(messages, DialogResult.No);
			frmMainMDI.instance.CloseFile();
			Assert.Equal("Do you want to Save the changes?", messages[0]);
			Assert.True(editor.IsDisposed);
			Assert.Equal("int c;\n", File.ReadAllText(folder + "main.c"));

			// A save on closing that fails is told.
			string gone = folder + "gone" + Path.DirectorySeparatorChar;
			Directory.CreateDirectory(gone);
			editor = Open(gone, "int d;\n");
			Type(editor, "x");
			Directory.Delete(gone, true);
			messages.Clear();
			// The save prompt is answered Yes by hand, and from inside that handler a second
			// answer is queued for the error box that the failed save then shows.
			TestEnv.WhenShown("MessageBoxForm", delegate(Form box)
			{
				box.DialogResult = DialogResult.Yes;
				TestEnv.AnswerMessage(messages, DialogResult.OK);
			});
			editor.Close();
			Assert.StartsWith(gone + "main.c could not be saved", messages[0]);
		}

		[Fact]
		public void EditOperationsUndoRedoCutCopyPasteAndSelectAll()
		{
			string folder = TestEnv.Start();
			frmEditSource editor = Open(folder, "one two\n");
			Assert.False(editor.CanUndo);
			Type(editor, "zero ");
			Assert.True(editor.CanUndo);
			// The codes, as these asserts trace them: 1 undoes, 2 redoes, 4 cuts, 6 pastes, 3
			// selects all and 5 copies.
			editor.EditOperations(1);
			Assert.Equal("one two\n", editor.editor.Text);
			Assert.True(editor.CanRedo);
			editor.EditOperations(2);
			Assert.Equal("zero one two\n", editor.editor.Text);

			// Find returns the match offset and selects the match, which makes CanCutOrCopy true
			// and gives the cut something to take.
			Assert.Equal(5, editor.Find("one", RichTextBoxFinds.None, 0));
			Assert.True(editor.CanCutOrCopy);
			editor.EditOperations(4);
			Assert.Equal("zero  two\n", editor.editor.Text);
			Assert.True(editor.CanPaste);
			editor.EditOperations(6);
			Assert.Equal("zero one two\n", editor.editor.Text);
			editor.editor.ActiveTextAreaControl.Caret.Position = new System.Drawing.Point(0, 1);
			editor.EditOperations(3);
			editor.EditOperations(5);
			Assert.Equal("zero one two\n", Clipboard.GetText());
		}

		[Fact]
		public void StatusBarShowsTheCaretLineAndColumn()
		{
			string folder = TestEnv.Start();
			frmEditSource editor = Open(folder, "first\nsecond line\n");
			editor.GotoLinNumber(2);
			Assert.Equal("Line:2 Col:1", frmMainMDI.instance.statusBarIDE.Panels[1].Text);
			Assert.Equal("second line\n", editor.editor.ActiveTextAreaControl.SelectionManager.SelectedText);
			editor.editor.ActiveTextAreaControl.Caret.Position = new System.Drawing.Point(3, 0);
			Assert.Equal("Line:1 Col:4", frmMainMDI.instance.statusBarIDE.Panels[1].Text);
		}

		[Fact]
		public void FindSearchesDownUpWithCaseAndWholeWordAndReplaceChangesTheMatch()
		{
			string folder = TestEnv.Start();
			frmEditSource editor = Open(folder, "Count countdown count\n");
			// Offsets in "Count countdown count" are Count 0, countdown 6 and count 16. MatchCase
			// skips Count, adding WholeWord skips countdown, Reverse from 16 looks only before 16,
			// and a search from 21 finds nothing.
			Assert.Equal(6, editor.Find("count", RichTextBoxFinds.MatchCase, 0));
			Assert.Equal(16, editor.Find("count", RichTextBoxFinds.MatchCase | RichTextBoxFinds.WholeWord, 0));
			Assert.Equal(6, editor.Find("count", RichTextBoxFinds.Reverse, 16));
			Assert.Equal(0, editor.Find("count", RichTextBoxFinds.Reverse | RichTextBoxFinds.WholeWord, 16));
			Assert.Equal(-1, editor.Find("count", RichTextBoxFinds.None, 21));
			// Replace changes the match still selected from the last successful Find, Count at 0,
			// because the failed search from 21 left that selection in place.
			editor.Replace("total");
			Assert.Equal("total countdown count\n", editor.editor.Text);
		}

		[Fact]
		public void FindDialogFindsNextOnTheActiveEditorAndSaysWhenNothingIsFound()
		{
			string folder = TestEnv.Start();
			frmEditSource editor = Open(folder, "a b a\n");
			frmFind find = new frmFind();
			find.Owner = frmMainMDI.instance;
			find.Show();
			((TextBox)TestEnv.Get(find, "txtFind")).Text = "a";
			TestEnv.Call(find, "cmdFindNext_Click", null, System.EventArgs.Empty);
			TestEnv.Call(find, "cmdFindNext_Click", null, System.EventArgs.Empty);
			Assert.Equal(4, editor.editor.ActiveTextAreaControl.Caret.Offset - 1);
			((TextBox)TestEnv.Get(find, "txtReplace")).Text = "c";
			TestEnv.Call(find, "cmdReplace_Click", null, System.EventArgs.Empty);
			Assert.Equal("a b c\n", editor.editor.Text);
			List<string> messages = new List<string>();
			TestEnv.AnswerMessage(messages, DialogResult.OK);
			// The search goes on from offset 5 and does not wrap back to the "a" at 0, so nothing
			// is found.
			TestEnv.Call(find, "cmdFindNext_Click", null, System.EventArgs.Empty);
			Assert.Equal("Cannot find \"a\"", messages[0]);
			find.Close();
		}
	}
}
