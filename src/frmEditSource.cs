/*
 * Hosts one source file in an ICSharpCode text editor inside a form, with change tracking, saving
 * and reloading from disk. The constructor loads or creates the file, configures the editor, and
 * starts a FileSystemWatcher plus a 1.5-second timer: the watcher only raises fileModifiedRaised,
 * and the timer tick reloads the file when that flag is set. Edits raise DocumentChanged, which
 * sets ContentChanged and appends "*" to the title; SaveFile, SaveAsFile, Reload and a "Yes" at
 * the closing prompt clear it. Each save turns the watcher off around its own write, and caret,
 * key and mouse events keep panel 1 of the main window's status bar showing the caret's line and
 * column.
 */
namespace NormeMex
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.IO;

	public class frmEditSource : System.Windows.Forms.Form
	{
		public short treeDirIndex, treeFileIndex, prjIndex;
		private string filePath;
		/// <summary>
		/// Starts true and is cleared only at the end of a successful constructor;
		/// fileWatcher_Changed sets it, Reload clears it, and timerClock_Tick polls it.
		/// </summary>
		public bool fileModifiedRaised = true;
		/// <summary>
		/// Ticks every 1500 ms once started. The reload runs in its Tick, which a WinForms Timer
		/// raises on the UI thread, rather than in the watcher's handler.
		/// </summary>
		public Timer timerClock = new Timer();
		public ICSharpCode.TextEditor.TextEditorControl editor = new ICSharpCode.TextEditor.TextEditorControl();
		/// <summary>
		/// True from the first document change until a save or reload; it decides whether SaveFile
		/// writes and whether closing asks to save.
		/// </summary>
		public bool ContentChanged = false;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.IO.StreamReader streamEdit=null;
		private System.IO.FileSystemWatcher fileWatcher = null;


		/// <summary>
		/// ParamOp OPEN loads the existing file and NEW creates it empty. Any other value does neither.
		/// If a step fails, the error is logged and the rest of the setup is skipped.
		/// </summary>
		public frmEditSource(string ParamFilePath,byte ParamOp)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.Text = ParamFilePath;
			filePath = ParamFilePath;
			fileWatcher = new System.IO.FileSystemWatcher();
			try
			{
				// OPEN reads the whole file into the editor in one call.
				if(ParamOp == IDECommon.OPEN)
				{
					streamEdit = new System.IO.StreamReader( ParamFilePath );
					editor.Text = streamEdit.ReadToEnd();
					streamEdit.Close();
				}
				// NEW creates the file, and StreamWriter truncates an existing file at that path
				// to zero length.
				if(ParamOp == IDECommon.NEW)
				{
					System.IO.StreamWriter streamWrite = new System.IO.StreamWriter(ParamFilePath);
					streamWrite.Close();
				}
				editor.Dock = DockStyle.Fill;
				this.Controls.Add(editor);
				editor.Document.HighlightingStrategy = ICSharpCode.TextEditor.Document.HighlightingStrategyFactory.CreateHighlightingStrategy("C#");
				editor.ShowEOLMarkers = false;
				editor.ShowSpaces = false;
				editor.ShowTabs = false;
				editor.ShowInvalidLines = false;
				editor.ShowHRuler = false;
				editor.ShowVRuler = false;
				editor.ShowLineNumbers = true;
				editor.EnableFolding = false;
				editor.ShowMatchingBracket = false;
				
				// Watches only this file's name in its own directory, and only for last-write
				// changes.
				fileWatcher.Path = System.IO.Path.GetDirectoryName(filePath);
				fileWatcher.NotifyFilter = NotifyFilters.LastWrite;
				fileWatcher.Filter = System.IO.Path.GetFileName(filePath);
				fileWatcher.Changed += new FileSystemEventHandler(fileWatcher_Changed);
				fileWatcher.EnableRaisingEvents = true;
				editor.ActiveTextAreaControl.TextArea.MouseDown += new MouseEventHandler(TextArea_MouseDown);
				editor.ActiveTextAreaControl.TextArea.KeyDown += new KeyEventHandler(TextArea_KeyDown);
				editor.ActiveTextAreaControl.TextArea.KeyPress += new KeyPressEventHandler(TextArea_KeyPress);
				editor.ActiveTextAreaControl.TextArea.Caret.PositionChanged += new EventHandler(Caret_PositionChanged);
				editor.Document.DocumentChanged += new ICSharpCode.TextEditor.Document.DocumentEventHandler(Document_DocumentChanged);
				editor.ContextMenu = editContextMenu;

				// Reached only if every step above succeeded, so after a failure the flag stays
				// true and the timer is never started.
				fileModifiedRaised = false;
				timerClock.Interval = 1500;
				timerClock.Enabled = true;
				timerClock.Tick += new System.EventHandler(this.timerClock_Tick);
				timerClock.Start();
			}
			catch(Exception Exp)
			{
				frmMainMDI.instance.compilerLog.LogMessage(Exp.Message,true);
			}//try-catch;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.editContextMenu = new System.Windows.Forms.ContextMenu();
			this.menuitemSelectAll = new System.Windows.Forms.MenuItem();
			this.menuItemCut = new System.Windows.Forms.MenuItem();
			this.menuItemCopy = new System.Windows.Forms.MenuItem();
			this.menuItemPaste = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItemRedo = new System.Windows.Forms.MenuItem();
			this.menuItemUndo = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.editContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							 this.menuitemSelectAll,
																							 this.menuItemCut,
																							 this.menuItemCopy,
																							 this.menuItemPaste,
																							 this.menuItem2,
																							 this.menuItemRedo,
																							 this.menuItemUndo,
																							 this.menuItem1});
			// 
			// menuitemSelectAll
			// 
			this.menuitemSelectAll.Index = 0;
			this.menuitemSelectAll.Text = "Select All                       ";
			this.menuitemSelectAll.Click += new System.EventHandler(this.ContextMenuHandler);
			// 
			// menuItemCut
			// 
			this.menuItemCut.Index = 1;
			this.menuItemCut.Text = "Cu&t";
			this.menuItemCut.Click += new System.EventHandler(this.ContextMenuHandler);
			// 
			// menuItemCopy
			// 
			this.menuItemCopy.Index = 2;
			this.menuItemCopy.Text = "&Copy";
			this.menuItemCopy.Click += new System.EventHandler(this.ContextMenuHandler);
			// 
			// menuItemPaste
			// 
			this.menuItemPaste.Index = 3;
			this.menuItemPaste.Text = "&Paste";
			this.menuItemPaste.Click += new System.EventHandler(this.ContextMenuHandler);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 4;
			this.menuItem2.Text = "-";
			// 
			// menuItemRedo
			// 
			this.menuItemRedo.Index = 5;
			this.menuItemRedo.Text = "&Redo";
			this.menuItemRedo.Click += new System.EventHandler(this.ContextMenuHandler);
			// 
			// menuItemUndo
			// 
			this.menuItemUndo.Index = 6;
			this.menuItemUndo.Text = "&Undo";
			this.menuItemUndo.Click += new System.EventHandler(this.ContextMenuHandler);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 7;
			this.menuItem1.Text = "-";
			// 
			// frmEditSource
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(360, 273);
			this.Name = "frmEditSource";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmEditSource_KeyDown);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmEditSource_Closing);
			this.Closed += new System.EventHandler(this.frmEditSource_Closed);
			this.Activated += new System.EventHandler(this.frmEditSource_Activated);
			this.Deactivate += new System.EventHandler(this.frmEditSource_Deactivate);

		}
		#endregion

		/// <summary>
		/// Writes only when ContentChanged is set, so calling it with no edits touches neither the
		/// disk nor the title.
		/// </summary>
		public void SaveFile()
		{
			try
			{
				if(ContentChanged)
				{
					// remove watch
					fileWatcher.Changed -= new FileSystemEventHandler(fileWatcher_Changed);
					// The watcher is off during the write so this form's own save is not picked up
					// as an outside change. Removing a freshly created delegate works because
					// delegates compare equal by target and method.
					fileWatcher.EnableRaisingEvents = false;

					editor.SaveFile(filePath);
					this.Text = filePath;
					ContentChanged = false;

					// set watch again
					fileWatcher.Changed += new FileSystemEventHandler(fileWatcher_Changed);
					fileWatcher.EnableRaisingEvents = true;
				}
			}//try;
			catch(System.UnauthorizedAccessException )
			{
				// The "*" marker is stripped so the message shows the plain path.
				System.Windows.Forms.MessageBox.Show(this.Text.Replace("*", "") + " is not authorized to save", "Mini IDE", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning );
				fileWatcher.Changed += new FileSystemEventHandler(fileWatcher_Changed);
				fileWatcher.EnableRaisingEvents = true;
			}
			catch(Exception Exp)
			{
			  frmMainMDI.instance.compilerLog.LogMessage(Exp.Message,true);
				fileWatcher.Changed += new FileSystemEventHandler(fileWatcher_Changed);
				fileWatcher.EnableRaisingEvents = true;
			}//try-catch;
		}//SaveFile()..;

		/// <summary>
		/// Writes whether or not ContentChanged is set. filePath, the title and the watched path
		/// change only if the write succeeds.
		/// </summary>
		public void SaveAsFile(string ParamFilePath)
		{
			try
			{
				// remove watch
				fileWatcher.Changed -= new FileSystemEventHandler(fileWatcher_Changed);
				fileWatcher.EnableRaisingEvents = false;

				editor.SaveFile(ParamFilePath);
				// Later saves go to the new path, and the watch follows it.
				this.Text = filePath = ParamFilePath;
				ContentChanged = false;
				fileWatcher.Path = System.IO.Path.GetDirectoryName(filePath);
				fileWatcher.Filter = System.IO.Path.GetFileName(filePath);
			}//try;
			catch(System.UnauthorizedAccessException )
			{
				System.Windows.Forms.MessageBox.Show("File is not authorized to save", "Mini IDE", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning );
			}
			catch(Exception Exp)
			{
				frmMainMDI.instance.compilerLog.LogMessage(Exp.Message,true);
			}//try-catch;
			finally
			{
				// set watch again, whether or not the save went through
				fileWatcher.Changed += new FileSystemEventHandler(fileWatcher_Changed);
				fileWatcher.EnableRaisingEvents = true;
			}
		}

		/// <summary>
		/// The watcher is turned off before the prompt so no reload can replace the text while the
		/// dialog is open. The close is never cancelled: it goes ahead on "No" and after a failed
		/// save.
		/// </summary>
		private void frmEditSource_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				// remove watch
				fileWatcher.EnableRaisingEvents = false;
				fileWatcher.Changed -= new FileSystemEventHandler(fileWatcher_Changed);
				if(ContentChanged)
				{
					System.Windows.Forms.DialogResult MessageReturn
						= System.Windows.Forms.MessageBox.Show
						(this,"Do you want to Save the changes?","Save " + filePath, 
						System.Windows.Forms.MessageBoxButtons.YesNo,
						System.Windows.Forms.MessageBoxIcon.Question);
					if(System.Windows.Forms.DialogResult.Yes == MessageReturn)
					{
						editor.SaveFile(filePath);
						ContentChanged=false;
					}
				}
			}//try;
			catch(System.UnauthorizedAccessException )
			{
				System.Windows.Forms.MessageBox.Show(this.Text.Replace("*", "") + " is not authorized to save", "Mini IDE", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning );
			}
			catch (Exception Exp)
			{
				System.Windows.Forms.MessageBox.Show(this.Text.Replace("*", "") + " could not be saved: " + Exp.Message, "Mini IDE", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning );
			}
		}

		/// <summary>
		/// paraLinNo is 1-based and valid from 1 to TotalNumberOfLines; other values do nothing.
		/// </summary>
		public void GotoLinNumber(int paraLinNo)
		{
			if(paraLinNo>0 && paraLinNo-1 < editor.Document.TotalNumberOfLines)
			{
				ICSharpCode.TextEditor.Document.LineSegment lineSegment = null;
				int intCaretPos=0;
				int i=0;
				for(i=0; i<paraLinNo-1; i++)
				{
					lineSegment = editor.Document.LineSegmentCollection[i];
					intCaretPos+= lineSegment.TotalLength;
				}//for;
				lineSegment = editor.Document.LineSegmentCollection[i];
				editor.ActiveTextAreaControl.SelectionManager.ClearSelection();
				editor.ActiveTextAreaControl.Refresh();
				// Selects the whole target line, its line ending included, from its start offset
				// to start plus TotalLength.
				editor.ActiveTextAreaControl.SelectionManager.SetSelection(editor.Document.OffsetToPosition(intCaretPos), 
					editor.Document.OffsetToPosition(lineSegment.TotalLength + intCaretPos));
				editor.ActiveTextAreaControl.Refresh();
				editor.ActiveTextAreaControl.TextArea.ScrollTo(paraLinNo-1);

				editor.ActiveTextAreaControl.TextArea.Caret.Line = paraLinNo-1;
				editor.ActiveTextAreaControl.TextArea.Caret.Column = 0;
				editor.ActiveTextAreaControl.TextArea.Caret.UpdateCaretPosition();

				editor.Focus();
				DisplayLineColumnNumber();
			}//if
		}//GotoLinNumber()...;

		public void DisplayLineColumnNumber()
		{
			System.Windows.Forms.StatusBarPanel StatusBarPanel1;
			StatusBarPanel1 = frmMainMDI.instance.statusBarIDE.Panels[1];
			StatusBarPanel1.Text = "Line:" + (editor.ActiveTextAreaControl.Caret.Line+1).ToString() + " Col:" + (editor.ActiveTextAreaControl.Caret.Column+1).ToString();	
		}

		private void frmEditSource_Closed(object sender, System.EventArgs e)
		{
			// Stops the reload polling so no tick runs after the form is gone.
			timerClock.Dispose();
			frmMainMDI.instance.CheckAllChildWinClosed1();
		}

		#region Edit
		/// <summary>
		/// Used to enable the context menu's Cut and Copy items; the three properties below do the
		/// same for Paste, Redo and Undo.
		/// </summary>
		public bool CanCutOrCopy
		{
			get
			{
				return (this.editor.ActiveTextAreaControl.TextArea.SelectionManager.HasSomethingSelected);
			}
		}

		public bool CanPaste
		{
			get
			{
				return (this.editor.ActiveTextAreaControl.TextArea.ClipboardHandler.EnablePaste);
			}
		}

		public bool CanRedo
		{
			get
			{
				return (this.editor.Document.UndoStack.CanRedo);
			}
		}
	
		public bool CanUndo
		{
			get
			{
				return (this.editor.Document.UndoStack.CanUndo);
			}
		}

		#endregion;
		
		private void ContextMenuHandler(object sender, System.EventArgs e)
		{
			// Separators have no Click handler. Select All, Cut, Copy and Paste replay the
			// editor's own shortcuts, while Undo and Redo call the editor methods directly.
			if(sender == this.menuitemSelectAll)
			{
				this.editor.ActiveTextAreaControl.TextArea.ExecuteDialogKey(Keys.Control | Keys.A);
			}
			if(sender == this.menuItemCut)
			{
				this.editor.ActiveTextAreaControl.TextArea.ExecuteDialogKey(Keys.Control | Keys.X);
			}
			if(sender == this.menuItemCopy)
			{
				this.editor.ActiveTextAreaControl.TextArea.ExecuteDialogKey(Keys.Control | Keys.C);
			}
			if(sender == this.menuItemPaste)
			{
				this.editor.ActiveTextAreaControl.TextArea.ExecuteDialogKey(Keys.Control | Keys.V);
			}
			if(sender == this.menuItemRedo)
			{
				this.editor.Redo();
			}
			if(sender == this.menuItemUndo)
			{
				editor.Undo();
			}
		}

		private System.Windows.Forms.ContextMenu editContextMenu;
		private System.Windows.Forms.MenuItem menuitemSelectAll;
		private System.Windows.Forms.MenuItem menuItemCut;
		private System.Windows.Forms.MenuItem menuItemCopy;
		private System.Windows.Forms.MenuItem menuItemPaste;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItemRedo;
		private System.Windows.Forms.MenuItem menuItemUndo;
		private System.Windows.Forms.MenuItem menuItem1;

		private void frmEditSource_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			DisplayLineColumnNumber();
		}

		private void frmEditSource_Activated(object sender, System.EventArgs e)
		{
			DisplayLineColumnNumber();
		}

		private void frmEditSource_Deactivate(object sender, System.EventArgs e)
		{
			frmMainMDI.instance.statusBarIDE.Panels[1].Text ="";

		}

		#region EditOperations, Find, Replace

		/// <summary>
		/// paraOp is compared with EditOpTypes values cast to byte; a value matching no case does
		/// nothing.
		/// </summary>
		public void EditOperations(short paraOp)
		{
			switch(paraOp)
			{
				case (byte)modWorkspace.EditOpTypes.Undo: 
					this.editor.ActiveTextAreaControl.TextArea.ExecuteDialogKey(Keys.Control | Keys.Z);
					break;
				case (byte)modWorkspace.EditOpTypes.Redo:
					this.editor.ActiveTextAreaControl.TextArea.ExecuteDialogKey(Keys.Control | Keys.Y);
					break;
				case (byte)modWorkspace.EditOpTypes.SelectAll:
					this.editor.ActiveTextAreaControl.TextArea.ExecuteDialogKey(Keys.Control | Keys.A);
					break;
				case (byte)modWorkspace.EditOpTypes.Cut:
					this.editor.ActiveTextAreaControl.TextArea.ExecuteDialogKey(Keys.Control | Keys.X);
					break;
				case (byte)modWorkspace.EditOpTypes.Copy:
					this.editor.ActiveTextAreaControl.TextArea.ExecuteDialogKey(Keys.Control | Keys.C);
					break;
				case (byte)modWorkspace.EditOpTypes.Paste:
					this.editor.ActiveTextAreaControl.TextArea.ExecuteDialogKey(Keys.Control | Keys.V);
					break;
			}//switch(paraOp);
		}//EditOperations..;

		/// <summary>
		/// Searches from paraStart, downwards or (Reverse) upwards for a match that ends at or
		/// before it, selects the match and puts the caret at its end. Returns its offset or -1.
		/// </summary>
		public int Find(string paraText,System.Windows.Forms.RichTextBoxFinds paraOptions,int paraStart)
		{
			string text = editor.Text;
			// Both comparisons are ordinal. Without MatchCase only case differences are ignored,
			// not culture rules.
			StringComparison comparison = ((paraOptions & RichTextBoxFinds.MatchCase) != 0) ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
			bool up = (paraOptions & RichTextBoxFinds.Reverse) != 0;
			// Clamps the start into 0..text.Length, so a negative start searches from the
			// beginning and a start past the end from the end.
			int from = Math.Min(Math.Max(paraStart, 0), text.Length);
			int found = -1;
			// An empty search text skips the loop and returns -1 without touching the selection.
			while(paraText != string.Empty)
			{
				if(up)
				{
					// LastIndexOf with start from - 1 and count from covers text[0..from-1], so an
					// upward match must end at or before from. A start shorter than the search
					// text cannot hold one.
					found = (from >= paraText.Length) ? text.LastIndexOf(paraText, from - 1, from, comparison) : -1;
				}
				else
				{
					found = text.IndexOf(paraText, from, comparison);
				}
				// A whole-word search skips matches that touch a letter, digit or underscore.
				if(found == -1 || (paraOptions & RichTextBoxFinds.WholeWord) == 0
					|| (!IsWordChar(text, found - 1) && !IsWordChar(text, found + paraText.Length)))
				{
					break;
				}
				// Retry after a rejected whole-word hit. Downwards the search resumes one past its
				// start; upwards the next match must end one character earlier. In "ab abc ab", a
				// search for whole-word "ab" from 3 hits 3, rejects it because 'c' follows,
				// resumes at 4 and returns 7.
				from = up ? found + paraText.Length - 1 : found + 1;
			}//while;
			if(found != -1)
			{
				editor.ActiveTextAreaControl.SelectionManager.SetSelection(editor.Document.OffsetToPosition(found),
					editor.Document.OffsetToPosition(found + paraText.Length));
				// Leaves the caret at the match's end, so a downward search started from the caret
				// offset moves past this match.
				editor.ActiveTextAreaControl.Caret.Position = editor.Document.OffsetToPosition(found + paraText.Length);
				editor.ActiveTextAreaControl.TextArea.ScrollTo(editor.ActiveTextAreaControl.Caret.Line);
			}//if;
			return found;
		}//Find()..;

		private static bool IsWordChar(string paraText, int paraIndex)
		{
			// Indexes outside the text count as word boundaries, so a match at the very start or
			// end of the text can pass the whole-word test.
			return paraIndex >= 0 && paraIndex < paraText.Length && (char.IsLetterOrDigit(paraText[paraIndex]) || paraText[paraIndex] == '_');
		}

		/// <summary>
		/// Replaces the current selection; without a selection nothing changes.
		/// </summary>
		public void Replace(string paraText)
		{
			if(editor.ActiveTextAreaControl.SelectionManager.HasSomethingSelected)
			{
				editor.ActiveTextAreaControl.TextArea.InsertString(paraText);
			}
		}//Replace()...;

		#endregion;

		/// <summary>
		/// Only records the change; the next timer tick does the reload.
		/// </summary>
		private void fileWatcher_Changed(object sender, System.IO.FileSystemEventArgs e)
		{
			this.fileModifiedRaised = true;
			timerClock.Start();
		}

		/// <summary>
		/// Replaces the editor's text with the file's current contents, including any unsaved
		/// edits. On failure fileModifiedRaised stays true, so the next tick, 1.5 seconds later,
		/// tries again.
		/// </summary>
		public void Reload()
		{
			try
			{
				System.IO.FileInfo fi = new System.IO.FileInfo(filePath);
				fi.Refresh();				
				System.IO.FileStream f = fi.OpenRead();
				System.IO.StreamReader fr = new System.IO.StreamReader(f);

				editor.Text = fr.ReadToEnd();

				editor.Refresh();

				fr.Close();
				f.Close();
				fileModifiedRaised = false;
				// The text now matches the file, so it is not marked unsaved.
				ContentChanged = false;
				this.Text = filePath;
			} 
			catch(Exception Exp)
			{
				frmMainMDI.instance.compilerLog.LogMessage(Exp.Message,true);
			}
		}

		private void timerClock_Tick(object sender, System.EventArgs e)
		{
			// Polled every 1.5 seconds, so several watcher events within one interval cause a
			// single reload.
			if(fileModifiedRaised)
				Reload();
		}

		private void Document_DocumentChanged(object sender,  ICSharpCode.TextEditor.Document.DocumentEventArgs e)
		{
			this.ContentChanged = true;
			// The "*" suffix stays until a save or reload resets the title to the bare path.
			this.Text = this.filePath + "*";
		}

		private void TextArea_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			DisplayLineColumnNumber();
			// The menu items are enabled from the current selection, clipboard and undo state just
			// before the menu is shown.
			if (e.Button == MouseButtons.Right)
			{
				// Evaluate current coordinates, convert to control coordinates.
				Point p = new Point(e.X, e.Y);
				Point screenPoint = this.PointToScreen(p);
				Point formPoint = this.PointToClient(screenPoint);
				// Activate context menu.
				menuItemCopy.Enabled = menuItemCut.Enabled = CanCutOrCopy;
				menuItemPaste.Enabled = CanPaste;
				menuItemRedo.Enabled = CanRedo;
				menuItemUndo.Enabled = CanUndo;
				editContextMenu.Show(this, formPoint );
			}
		}
		private void TextArea_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			DisplayLineColumnNumber();
		}

		private void TextArea_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			DisplayLineColumnNumber();
		}

		private void Caret_PositionChanged(object sender, EventArgs e)
		{
			DisplayLineColumnNumber();
		}
	}//class frmEditSource;
}//namespace NormeMex;
