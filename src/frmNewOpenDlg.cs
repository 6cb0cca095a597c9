/*
 * Dialog that asks for a file name and one of three folder categories, which the caller reads once
 * the dialog ends. The Ok and Cancel handlers only set isCancelled. The caller then reads the
 * choice through GetFileName and GetFolderIndex. isCancelled starts true, so it stays true unless
 * Ok was clicked.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace NormeMex
{
	public class frmNewOpenDlg : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtFileName;
		private System.Windows.Forms.ComboBox cmbFolder;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label lblCurDirectory;
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;

        public bool    isCancelled=true;

		public string GetFileName
		{
			get
			{
				// Trimmed, so surrounding spaces never reach the caller; a blank box gives an
				// empty string.
				return txtFileName.Text.Trim();
			}
		}
		public int GetFolderIndex
		{
			get
			{
				// The index follows the order of the Add calls in the constructor: 0 header, 1
				// source, 2 resource, and -1 when no item is selected.
				return cmbFolder.SelectedIndex;
			}
		}
		private System.ComponentModel.Container components = null;

		public frmNewOpenDlg()
		{
			InitializeComponent();

			cmbFolder.Items.Add("Header Files");
			cmbFolder.Items.Add("Source Files");
			cmbFolder.Items.Add("Resource Files");
			cmbFolder.Text="Source Files";
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			this.label1 = new System.Windows.Forms.Label();
			this.txtFileName = new System.Windows.Forms.TextBox();
			this.cmbFolder = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.lblCurDirectory = new System.Windows.Forms.Label();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(32, 16);
			this.label1.Name = "label1";
			this.label1.TabIndex = 0;
			this.label1.Text = "Current Directory:";
			this.label1.Size = new System.Drawing.Size(104, 16);
			// 
			// txtFileName
			// 
			this.txtFileName.Location = new System.Drawing.Point(97, 83);
			this.txtFileName.Name = "txtFileName";
			this.txtFileName.Size = new System.Drawing.Size(224, 20);
			this.txtFileName.TabIndex = 1;
			this.txtFileName.Text = "";
			// 
			// cmbFolder
			// 
			this.cmbFolder.Location = new System.Drawing.Point(97, 123);
			this.cmbFolder.Name = "cmbFolder";
			this.cmbFolder.Size = new System.Drawing.Size(160, 21);
			this.cmbFolder.TabIndex = 2;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(33, 123);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 16);
			this.label2.TabIndex = 3;
			this.label2.Text = "Create in";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(33, 83);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(56, 16);
			this.label3.TabIndex = 4;
			this.label3.Text = "File Name";
			// 
			// lblCurDirectory
			// 
			this.lblCurDirectory.Location = new System.Drawing.Point(36, 40);
			this.lblCurDirectory.Name = "lblCurDirectory";
			this.lblCurDirectory.TabIndex = 5;
			this.lblCurDirectory.Size = new System.Drawing.Size(304, 32);
			// 
			// btnBrowse
			// 
			this.btnBrowse.Location = new System.Drawing.Point(331, 83);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.TabIndex = 6;
			this.btnBrowse.Text = "...";
			this.btnBrowse.Size = new System.Drawing.Size(24, 23);
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(96, 168);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 7;
			this.btnOk.Text = "&Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(184, 168);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 8;
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// frmNewOpenDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(368, 205);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnBrowse);
			this.Controls.Add(this.lblCurDirectory);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.cmbFolder);
			this.Controls.Add(this.txtFileName);
			this.Controls.Add(this.label1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmNewOpenDlg";
			this.ResumeLayout(false);

		}
		#endregion

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.isCancelled = true;
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			this.isCancelled =false;
		}
	}
}
