/*
 * Drives find and replace in the source editor that is the main MDI window's active child. Find
 * Next turns the three check boxes into RichTextBoxFinds flags and derives a start offset from
 * that editor's caret and selection. It then calls the editor window's Find and reports when
 * nothing matches. Replace hands only the replacement text to the editor window's Replace. OnLoad
 * ties the dialog's life to its owner, so Owner must be set before the dialog is shown.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace NormeMex
{
	/// <summary>
	/// Modeless Find and Replace dialog, owned by the main window; it works on the active editor.
	/// </summary>
	public class frmFind : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblFind;
		private System.Windows.Forms.TextBox txtFind;
		private System.Windows.Forms.Label lblReplace;
		private System.Windows.Forms.TextBox txtReplace;
		private System.Windows.Forms.CheckBox chkMatchCase;
		private System.Windows.Forms.CheckBox chkWholeWord;
		private System.Windows.Forms.CheckBox chkSearchUp;
		private System.Windows.Forms.Button cmdFindNext;
		private System.Windows.Forms.Button cmdReplace;
		private System.ComponentModel.Container components = null;

		public frmFind()
		{
			InitializeComponent();
		}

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
		private void InitializeComponent()
		{
			this.lblFind = new System.Windows.Forms.Label();
			this.txtFind = new System.Windows.Forms.TextBox();
			this.lblReplace = new System.Windows.Forms.Label();
			this.txtReplace = new System.Windows.Forms.TextBox();
			this.chkMatchCase = new System.Windows.Forms.CheckBox();
			this.chkWholeWord = new System.Windows.Forms.CheckBox();
			this.chkSearchUp = new System.Windows.Forms.CheckBox();
			this.cmdFindNext = new System.Windows.Forms.Button();
			this.cmdReplace = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblFind
			// 
			this.lblFind.Location = new System.Drawing.Point(12, 16);
			this.lblFind.Name = "lblFind";
			this.lblFind.Size = new System.Drawing.Size(80, 20);
			this.lblFind.TabIndex = 0;
			this.lblFind.Text = "Find what";
			// 
			// txtFind
			// 
			this.txtFind.Location = new System.Drawing.Point(96, 14);
			this.txtFind.Name = "txtFind";
			this.txtFind.Size = new System.Drawing.Size(200, 20);
			this.txtFind.TabIndex = 1;
			this.txtFind.Text = "";
			// 
			// lblReplace
			// 
			this.lblReplace.Location = new System.Drawing.Point(12, 46);
			this.lblReplace.Name = "lblReplace";
			this.lblReplace.Size = new System.Drawing.Size(80, 20);
			this.lblReplace.TabIndex = 2;
			this.lblReplace.Text = "Replace with";
			// 
			// txtReplace
			// 
			this.txtReplace.Location = new System.Drawing.Point(96, 44);
			this.txtReplace.Name = "txtReplace";
			this.txtReplace.Size = new System.Drawing.Size(200, 20);
			this.txtReplace.TabIndex = 3;
			this.txtReplace.Text = "";
			// 
			// chkMatchCase
			// 
			this.chkMatchCase.Location = new System.Drawing.Point(12, 76);
			this.chkMatchCase.Name = "chkMatchCase";
			this.chkMatchCase.Size = new System.Drawing.Size(100, 20);
			this.chkMatchCase.TabIndex = 4;
			this.chkMatchCase.Text = "Match &case";
			// 
			// chkWholeWord
			// 
			this.chkWholeWord.Location = new System.Drawing.Point(112, 76);
			this.chkWholeWord.Name = "chkWholeWord";
			this.chkWholeWord.Size = new System.Drawing.Size(100, 20);
			this.chkWholeWord.TabIndex = 5;
			this.chkWholeWord.Text = "&Whole word";
			// 
			// chkSearchUp
			// 
			this.chkSearchUp.Location = new System.Drawing.Point(212, 76);
			this.chkSearchUp.Name = "chkSearchUp";
			this.chkSearchUp.Size = new System.Drawing.Size(90, 20);
			this.chkSearchUp.TabIndex = 6;
			this.chkSearchUp.Text = "Search &up";
			// 
			// cmdFindNext
			// 
			this.cmdFindNext.Location = new System.Drawing.Point(312, 12);
			this.cmdFindNext.Name = "cmdFindNext";
			this.cmdFindNext.Size = new System.Drawing.Size(80, 23);
			this.cmdFindNext.TabIndex = 7;
			this.cmdFindNext.Text = "&Find Next";
			this.cmdFindNext.Click += new System.EventHandler(this.cmdFindNext_Click);
			// 
			// cmdReplace
			// 
			this.cmdReplace.Location = new System.Drawing.Point(312, 42);
			this.cmdReplace.Name = "cmdReplace";
			this.cmdReplace.Size = new System.Drawing.Size(80, 23);
			this.cmdReplace.TabIndex = 8;
			this.cmdReplace.Text = "&Replace";
			this.cmdReplace.Click += new System.EventHandler(this.cmdReplace_Click);
			// 
			// frmFind
			// 
			this.AcceptButton = this.cmdFindNext;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(404, 108);
			this.Controls.Add(this.cmdReplace);
			this.Controls.Add(this.cmdFindNext);
			this.Controls.Add(this.chkSearchUp);
			this.Controls.Add(this.chkWholeWord);
			this.Controls.Add(this.chkMatchCase);
			this.Controls.Add(this.txtReplace);
			this.Controls.Add(this.lblReplace);
			this.Controls.Add(this.txtFind);
			this.Controls.Add(this.lblFind);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmFind";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Find";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The dialog closes with the window that owns it.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// With Owner null this line throws a NullReferenceException, so the dialog must be
			// shown with an owner.
			Owner.Closed += delegate { Close(); };
		}

		private void cmdFindNext_Click(object sender, System.EventArgs e)
		{
			// The as cast yields null when there is no active child or it is not a source editor,
			// and the click then does nothing.
			frmEditSource editSource = frmMainMDI.instance.ActiveMdiChild as frmEditSource;
			if(editSource == null)
			{
				return;
			}
			RichTextBoxFinds options = RichTextBoxFinds.None;
			if(chkMatchCase.Checked)
				options |= RichTextBoxFinds.MatchCase;
			if(chkWholeWord.Checked)
				options |= RichTextBoxFinds.WholeWord;
			// Downwards the search goes on from the caret, which ends the last match; upwards it
			// starts before the selected match.
			int start = editSource.editor.ActiveTextAreaControl.Caret.Offset;
			if(chkSearchUp.Checked)
			{
				options |= RichTextBoxFinds.Reverse;
				// For example, after a match of "abc" at offsets 10 to 13 with the caret at 13,
				// start becomes 10, so the reverse search does not find the same match again.
				start -= editSource.editor.ActiveTextAreaControl.SelectionManager.SelectedText.Length;
			}
			// Only the -1 result is looked at; any other value from Find is ignored here.
			if(editSource.Find(txtFind.Text, options, start) == -1)
			{
				MessageBox.Show(this,"Cannot find \"" + txtFind.Text + "\"","Mini IDE",MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
		}

		private void cmdReplace_Click(object sender, System.EventArgs e)
		{
			frmEditSource editSource = frmMainMDI.instance.ActiveMdiChild as frmEditSource;
			if(editSource != null)
			{
				// The find text is not passed, so what gets replaced is decided by the editor
				// window's own state.
				editSource.Replace(txtReplace.Text);
			}
		}
	}//end class
}//end namespace
