// Stand-in for the ICSharpCode.TextEditor editor control that frmEditSource hosts (no registry
// serves it). A working plain-text editor on a Windows Forms TextBox, with only the members the
// IDE calls: text, lines and offsets, selection, caret, an undo/redo stack, the clipboard and
// saving. It does no syntax colouring: the highlighting strategy is only kept by name.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ICSharpCode.TextEditor.Document;

namespace ICSharpCode.TextEditor
{
	public class TextEditorControl : Panel
	{
		TextAreaControl textAreaControl;
		DefaultDocument document = new DefaultDocument();

		public TextEditorControl()
		{
			textAreaControl = new TextAreaControl(this);
			textAreaControl.Dock = DockStyle.Fill;
			Controls.Add(textAreaControl);
		}

		public DefaultDocument Document { get { return document; } }
		public TextAreaControl ActiveTextAreaControl { get { return textAreaControl; } }

		public bool ShowEOLMarkers { get; set; }
		public bool ShowSpaces { get; set; }
		public bool ShowTabs { get; set; }
		public bool ShowInvalidLines { get; set; }
		public bool ShowHRuler { get; set; }
		public bool ShowVRuler { get; set; }
		public bool ShowLineNumbers { get; set; }
		public bool EnableFolding { get; set; }
		public bool ShowMatchingBracket { get; set; }

		/// <summary>
		/// Setting the text loads a new document: the undo stack is emptied and DocumentChanged
		/// is raised (the editor window hooks it only after its first load).
		/// </summary>
		public override string Text
		{
			get { return textAreaControl.TextArea.Text; }
			set { textAreaControl.TextArea.Load(value); document.OnDocumentChanged(); }
		}

		public new bool Focus()
		{
			return textAreaControl.TextArea.Focus();
		}

		public void SaveFile(string fileName)
		{
			File.WriteAllText(fileName, Text);
		}

		public void Undo()
		{
			textAreaControl.TextArea.Restore(document.UndoStack.undo, document.UndoStack.redo);
		}

		public void Redo()
		{
			textAreaControl.TextArea.Restore(document.UndoStack.redo, document.UndoStack.undo);
		}
	}

	public class TextAreaControl : Panel
	{
		TextArea textArea;

		public TextAreaControl(TextEditorControl editor)
		{
			textArea = new TextArea(editor);
			textArea.Dock = DockStyle.Fill;
			Controls.Add(textArea);
		}

		public TextArea TextArea { get { return textArea; } }
		public SelectionManager SelectionManager { get { return textArea.SelectionManager; } }
		public Caret Caret { get { return textArea.Caret; } }
	}

	/// <summary>
	/// One state of the text for the undo stack: the text and the caret offset.
	/// </summary>
	public struct TextState
	{
		public string text;
		public int caret;
	}

	public class TextArea : TextBox
	{
		TextEditorControl editor;
		string lastText = string.Empty;
		bool loading;
		bool focused;

		public TextArea(TextEditorControl paraEditor)
		{
			editor = paraEditor;
			editor.Document.textArea = this;
			Multiline = true;
			AcceptsTab = true;
			AcceptsReturn = true;
			WordWrap = false;
			HideSelection = false;
			ScrollBars = ScrollBars.Both;
			Font = new Font(FontFamily.GenericMonospace, 10f);
			ContextMenu = new ContextMenu();
			SelectionManager = new SelectionManager(this);
			Caret = new Caret(this);
			ClipboardHandler = new ClipboardHandler();
			KeyUp += delegate { Caret.Follow(); };
			MouseUp += delegate { Caret.Follow(); };
		}

		public SelectionManager SelectionManager { get; private set; }
		public Caret Caret { get; private set; }
		public ClipboardHandler ClipboardHandler { get; private set; }
		internal DefaultDocument Document { get { return editor.Document; } }

		internal void Load(string paraText)
		{
			loading = true;
			Text = paraText;
			loading = false;
			lastText = Text;
			Document.UndoStack.undo.Clear();
			Document.UndoStack.redo.Clear();
			Caret.Position = Point.Empty;
		}

		/// <summary>
		/// The text box selects all its text on its first focus; the editor keeps its caret.
		/// </summary>
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			if (!focused)
				Select(Caret.Offset, 0);
			focused = true;
		}

		/// <summary>
		/// Every edit pushes the text before it on the undo stack, empties the redo stack and
		/// raises DocumentChanged.
		/// </summary>
		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			if (loading)
				return;
			TextState before = new TextState();
			before.text = lastText;
			before.caret = Caret.Offset;
			Document.UndoStack.undo.Push(before);
			Document.UndoStack.redo.Clear();
			Changed();
		}

		void Changed()
		{
			lastText = Text;
			Document.OnDocumentChanged();
			Caret.Follow();
		}

		/// <summary>
		/// Moves the current text to the other stack and takes the top of the given one.
		/// </summary>
		internal void Restore(Stack<TextState> from, Stack<TextState> to)
		{
			if (from.Count == 0)
				return;
			TextState now = new TextState();
			now.text = Text;
			now.caret = Caret.Offset;
			to.Push(now);
			TextState state = from.Pop();
			loading = true;
			Text = state.text;
			loading = false;
			Select(Math.Min(state.caret, TextLength), 0);
			Changed();
		}

		/// <summary>
		/// The editor's own shortcuts; they take over the text box's built-in ones.
		/// </summary>
		public bool ExecuteDialogKey(Keys keyData)
		{
			switch (keyData)
			{
				case Keys.Control | Keys.A:
					// Mono's SelectAll leaves the selection empty when the caret is at the end of a
					// text ending in a line break.
					Select(0, TextLength);
					break;
				case Keys.Control | Keys.C:
					if (SelectionLength > 0)
						Clipboard.SetText(SelectedText);
					break;
				case Keys.Control | Keys.X:
					if (SelectionLength > 0)
					{
						Clipboard.SetText(SelectedText);
						SelectedText = string.Empty;
					}
					break;
				case Keys.Control | Keys.V:
					if (ClipboardHandler.EnablePaste)
						SelectedText = Clipboard.GetText();
					break;
				case Keys.Control | Keys.Z:
					editor.Undo();
					break;
				case Keys.Control | Keys.Y:
					editor.Redo();
					break;
				default:
					return false;
			}
			Caret.Follow();
			return true;
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			return ExecuteDialogKey(keyData) || base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// Inserts at the caret, replacing the selection if there is one.
		/// </summary>
		public void InsertString(string paraText)
		{
			if (SelectionLength == 0)
				Select(Caret.Offset, 0);
			SelectedText = paraText;
		}

		public void ScrollTo(int paraLine)
		{
			ScrollToCaret();
		}
	}

	public class SelectionManager
	{
		TextArea textArea;

		public SelectionManager(TextArea paraTextArea)
		{
			textArea = paraTextArea;
		}

		public bool HasSomethingSelected { get { return textArea.SelectionLength > 0; } }
		public string SelectedText { get { return textArea.SelectedText; } }

		public void ClearSelection()
		{
			textArea.Select(textArea.Caret.Offset, 0);
		}

		public void SetSelection(Point startPosition, Point endPosition)
		{
			int start = textArea.Document.PositionToOffset(startPosition);
			int end = textArea.Document.PositionToOffset(endPosition);
			textArea.Select(Math.Min(start, end), Math.Abs(end - start));
		}
	}

	/// <summary>
	/// The caret keeps its own place, so it can stand at either end of a selection; it follows
	/// the text box after typing and clicks.
	/// </summary>
	public class Caret
	{
		TextArea textArea;
		Point position;

		public Caret(TextArea paraTextArea)
		{
			textArea = paraTextArea;
		}

		public event EventHandler PositionChanged;

		public int Line
		{
			get { return position.Y; }
			set { position.Y = value; }
		}

		public int Column
		{
			get { return position.X; }
			set { position.X = value; }
		}

		public Point Position
		{
			get { return position; }
			set { position = value; UpdateCaretPosition(); }
		}

		public int Offset { get { return textArea.Document.PositionToOffset(position); } }

		/// <summary>
		/// Puts the text box caret at the caret's place unless that is an end of the selection,
		/// which is then kept.
		/// </summary>
		public void UpdateCaretPosition()
		{
			position = textArea.Document.OffsetToPosition(Offset);
			int offset = Offset;
			if (offset != textArea.SelectionStart && offset != textArea.SelectionStart + textArea.SelectionLength)
				textArea.Select(offset, 0);
			if (PositionChanged != null)
				PositionChanged(this, EventArgs.Empty);
		}

		internal void Follow()
		{
			Point now = textArea.Document.OffsetToPosition(textArea.SelectionStart + textArea.SelectionLength);
			if (now != position)
			{
				position = now;
				if (PositionChanged != null)
					PositionChanged(this, EventArgs.Empty);
			}
		}
	}

	public class ClipboardHandler
	{
		public bool EnablePaste
		{
			get
			{
				try
				{
					return Clipboard.ContainsText();
				}
				catch (Exception)
				{
					return false;
				}
			}
		}
	}
}

namespace ICSharpCode.TextEditor.Document
{
	public delegate void DocumentEventHandler(object sender, DocumentEventArgs e);

	public class DocumentEventArgs : EventArgs
	{
	}

	/// <summary>
	/// One line: its start offset, its length without the line break and with it.
	/// </summary>
	public class LineSegment
	{
		public int Offset;
		public int Length;
		public int TotalLength;
	}

	public class UndoStack
	{
		internal Stack<TextState> undo = new Stack<TextState>();
		internal Stack<TextState> redo = new Stack<TextState>();

		public bool CanUndo { get { return undo.Count > 0; } }
		public bool CanRedo { get { return redo.Count > 0; } }
	}

	public class DefaultDocument
	{
		internal TextArea textArea;

		public event DocumentEventHandler DocumentChanged;
		public object HighlightingStrategy { get; set; }
		public UndoStack UndoStack { get; private set; }

		public DefaultDocument()
		{
			UndoStack = new UndoStack();
		}

		internal void OnDocumentChanged()
		{
			if (DocumentChanged != null)
				DocumentChanged(this, new DocumentEventArgs());
		}

		/// <summary>
		/// The lines of the text; a line ends after "\r\n", "\n" or "\r", and the last line has no
		/// break.
		/// </summary>
		public List<LineSegment> LineSegmentCollection
		{
			get
			{
				string text = textArea.Text;
				List<LineSegment> lines = new List<LineSegment>();
				int start = 0;
				int i = 0;
				while (true)
				{
					while (i < text.Length && text[i] != '\r' && text[i] != '\n')
						i++;
					int breakLength = 0;
					if (i < text.Length)
						breakLength = (text[i] == '\r' && i + 1 < text.Length && text[i + 1] == '\n') ? 2 : 1;
					LineSegment line = new LineSegment();
					line.Offset = start;
					line.Length = i - start;
					line.TotalLength = line.Length + breakLength;
					lines.Add(line);
					if (breakLength == 0)
						break;
					i += breakLength;
					start = i;
				}
				return lines;
			}
		}

		public int TotalNumberOfLines { get { return LineSegmentCollection.Count; } }

		/// <summary>
		/// X is the column and Y the line, both from 0.
		/// </summary>
		public Point OffsetToPosition(int offset)
		{
			List<LineSegment> lines = LineSegmentCollection;
			for (int i = 0; i < lines.Count; i++)
			{
				if (offset < lines[i].Offset + lines[i].TotalLength || i == lines.Count - 1)
					return new Point(Math.Min(Math.Max(offset - lines[i].Offset, 0), lines[i].Length), i);
			}
			return Point.Empty;
		}

		public int PositionToOffset(Point position)
		{
			List<LineSegment> lines = LineSegmentCollection;
			LineSegment line = lines[Math.Min(Math.Max(position.Y, 0), lines.Count - 1)];
			return line.Offset + Math.Min(Math.Max(position.X, 0), line.Length);
		}
	}

	public class HighlightingStrategyFactory
	{
		public static object CreateHighlightingStrategy(string name)
		{
			return name;
		}
	}
}
