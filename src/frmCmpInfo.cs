/*
 * Shows a fixed-size modal dialog that collects a directory path for a named compiler. The
 * two-argument constructor sets the headings and prefills the text box, which Browse uses to seed
 * a folder picker. OK rejects blank text, otherwise stores it in SelectedCmpPath and closes with
 * DialogResult.OK; Cancel closes with DialogResult.Cancel.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace NormeMex
{
	/// <summary>
	/// Summary description for dlfCompilerInfo.
	/// </summary>
	public class frmCmpInfo : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox txtCmpPath;
		private System.Windows.Forms.Button CmdBrowse;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Browse also writes this, even when the picker is cancelled, so it can hold a value after
		/// the whole dialog is cancelled.
		/// </summary>
		public string SelectedCmpPath;
		public string compilerName;
		private System.Windows.Forms.Button cmdOk;
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.Label lblHead;
		private System.Windows.Forms.Label lblHead2;
		private System.ComponentModel.Container components = null;
	
		public frmCmpInfo(string paraCompilerName,string paraInstalPath)
		{
			//
			// Required for Windows Form Designer support
			//
			compilerName = paraCompilerName;
			InitializeComponent();
			lblHead.Text = "Select the Compiler path for "+compilerName;
			lblHead2.Text = "Note: Please select the directory just above the bin directory";
			txtCmpPath.Text = paraInstalPath;
		}

		public frmCmpInfo()
		{
			InitializeComponent();
			// compilerName is still null here, so the heading ends right after "for ".
			lblHead.Text = "Please select the Compiler Path for "+compilerName;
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
			this.txtCmpPath = new System.Windows.Forms.TextBox();
			this.CmdBrowse = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.lblHead = new System.Windows.Forms.Label();
			this.cmdOk = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.lblHead2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// txtCmpPath
			// 
			this.txtCmpPath.Location = new System.Drawing.Point(136, 57);
			this.txtCmpPath.Name = "txtCmpPath";
			this.txtCmpPath.Size = new System.Drawing.Size(224, 20);
			this.txtCmpPath.TabIndex = 0;
			this.txtCmpPath.Text = "";
			// 
			// CmdBrowse
			// 
			this.CmdBrowse.Location = new System.Drawing.Point(368, 56);
			this.CmdBrowse.Name = "CmdBrowse";
			this.CmdBrowse.Size = new System.Drawing.Size(24, 23);
			this.CmdBrowse.TabIndex = 1;
			this.CmdBrowse.Text = "...";
			this.CmdBrowse.Click += new System.EventHandler(this.CmdBrowse_Click);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(32, 56);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(96, 23);
			this.label1.TabIndex = 2;
			this.label1.Text = "Compiler Path";
			// 
			// lblHead
			// 
			this.lblHead.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblHead.Location = new System.Drawing.Point(32, 8);
			this.lblHead.Name = "lblHead";
			this.lblHead.Size = new System.Drawing.Size(408, 20);
			this.lblHead.TabIndex = 3;
			this.lblHead.Text = "Please enter the Compiler Path";
			// 
			// cmdOk
			// 
			this.cmdOk.Location = new System.Drawing.Point(240, 104);
			this.cmdOk.Name = "cmdOk";
			this.cmdOk.TabIndex = 4;
			this.cmdOk.Text = "&Ok";
			this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
			// 
			// cmdCancel
			// 
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(328, 104);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.TabIndex = 5;
			this.cmdCancel.Text = "&Cancel";
			// 
			// lblHead2
			// 
			this.lblHead2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblHead2.ForeColor = System.Drawing.SystemColors.Highlight;
			this.lblHead2.Location = new System.Drawing.Point(32, 28);
			this.lblHead2.Name = "lblHead2";
			this.lblHead2.Size = new System.Drawing.Size(408, 20);
			this.lblHead2.TabIndex = 6;
			this.lblHead2.Text = "Please enter the Compiler Path";
			// 
			// frmCmpInfo
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(466, 143);
			this.Controls.Add(this.lblHead2);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.cmdOk);
			this.Controls.Add(this.lblHead);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.CmdBrowse);
			this.Controls.Add(this.txtCmpPath);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmCmpInfo";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Compiler Path";
			this.ResumeLayout(false);

		}
		#endregion

		private void CmdBrowse_Click(object sender, System.EventArgs e)
		{
			string currPath = txtCmpPath.Text.Trim();
			FolderBrowserDialog browserdlg = new FolderBrowserDialog();
			browserdlg.Description = "Select compiler path";
			// An empty path leaves the picker at its default starting folder.
			if(currPath != string.Empty)
			{
				browserdlg.SelectedPath = currPath;
			}//end if
			if(browserdlg.ShowDialog() == DialogResult.OK)
			{
				SelectedCmpPath = txtCmpPath.Text = browserdlg.SelectedPath;
			}//end if
			else
			{
				// Cancelling the picker writes back the trimmed text, so surrounding spaces are
				// dropped from the box too.
				SelectedCmpPath	= txtCmpPath.Text = currPath;
			}//end else
		}//end SelectFile

		private void cmdOk_Click(object sender, System.EventArgs e)
		{
			if(txtCmpPath.Text.Trim() == "")
			{
				MessageBox.Show("Please select the compiler path ","Mini IDE",MessageBoxButtons.OK,MessageBoxIcon.Information);
				return;
			}//end if
			// Stored untrimmed; only the emptiness check above trims.
			SelectedCmpPath = txtCmpPath.Text;
			this.DialogResult = DialogResult.OK;
			this.Close();	
		}

	}//end class
}//end namespace
