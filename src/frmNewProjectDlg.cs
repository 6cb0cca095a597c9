/*
 * Dialog that collects a new project's name, directory, compiler and target. The compiler and
 * target choices come from the .xml files in the Compiler and Target folders under the application
 * path, loaded once by the constructor. Save checks the inputs and may ask before overwriting an
 * existing .dpr file. It then copies the control values into private fields and clears
 * isCancelled. Callers check isCancelled before reading the four properties, which stay null
 * unless Save got through.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Xml.XPath;
using static NormeMex.IDECommon;

namespace NormeMex
{
	public class frmNewProjectDlg : System.Windows.Forms.Form
	{
		private string projectName;
		private string projectDirectory;
		private string compilerName;
		private string targetName;
		private System.Windows.Forms.GroupBox workSpcSetting;
		private System.Windows.Forms.Button browseDirBtn;
		private System.Windows.Forms.Label imgFileTypeLbl;
		private System.Windows.Forms.Label tgtTypeLbl;
		private System.Windows.Forms.Label prjDirLbl;
		private System.Windows.Forms.Label prjNameLbl;
		private System.Windows.Forms.Button btnCancelBtn;
		private System.Windows.Forms.Button btnSaveBtn;
		private System.Windows.Forms.TextBox txtPrjDir;
		private System.Windows.Forms.ComboBox cboTargetName;
		private System.Windows.Forms.ComboBox cboCompilerName;
		private System.Windows.Forms.TextBox txtPrjName;
		public string ProjectName
		{
			get { return this.projectName; }
		}
		public string ProjectDirectory
		{
			get { return this.projectDirectory; }
		}
		public string CompilerName
		{
			get { return this.compilerName; }
		}
		public string TargetName
		{
			get { return this.targetName; }
		}
		/// <summary>
		/// Starts true, so any close other than a successful Save reads as cancelled.
		/// </summary>
		public bool isCancelled=true;
		private System.ComponentModel.Container components = null;
		public frmNewProjectDlg()
		{
			InitializeComponent();
			LoadCompilerandTargetCombo();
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
			this.workSpcSetting = new System.Windows.Forms.GroupBox();
			this.cboTargetName = new System.Windows.Forms.ComboBox();
			this.browseDirBtn = new System.Windows.Forms.Button();
			this.cboCompilerName = new System.Windows.Forms.ComboBox();
			this.imgFileTypeLbl = new System.Windows.Forms.Label();
			this.tgtTypeLbl = new System.Windows.Forms.Label();
			this.txtPrjDir = new System.Windows.Forms.TextBox();
			this.prjDirLbl = new System.Windows.Forms.Label();
			this.txtPrjName = new System.Windows.Forms.TextBox();
			this.prjNameLbl = new System.Windows.Forms.Label();
			this.btnCancelBtn = new System.Windows.Forms.Button();
			this.btnSaveBtn = new System.Windows.Forms.Button();
			this.workSpcSetting.SuspendLayout();
			this.SuspendLayout();
			// 
			// workSpcSetting
			// 
			this.workSpcSetting.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                         this.cboTargetName,
                                                                                         this.browseDirBtn,
                                                                                         this.cboCompilerName,
                                                                                         this.imgFileTypeLbl,
                                                                                         this.tgtTypeLbl,
                                                                                         this.txtPrjDir,
                                                                                         this.prjDirLbl,
                                                                                         this.txtPrjName,
                                                                                         this.prjNameLbl});
			this.workSpcSetting.Location = new System.Drawing.Point(19, 17);
			this.workSpcSetting.Name = "workSpcSetting";
			this.workSpcSetting.Size = new System.Drawing.Size(319, 168);
			this.workSpcSetting.TabIndex = 1;
			this.workSpcSetting.TabStop = false;
			// 
			// cboTargetName
			// 
			this.cboTargetName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboTargetName.ItemHeight = 13;
			this.cboTargetName.Location = new System.Drawing.Point(128, 120);
			this.cboTargetName.Name = "cboTargetName";
			this.cboTargetName.Size = new System.Drawing.Size(144, 21);
			this.cboTargetName.TabIndex = 11;
			// 
			// browseDirBtn
			// 
			this.browseDirBtn.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.browseDirBtn.Location = new System.Drawing.Point(280, 56);
			this.browseDirBtn.Name = "browseDirBtn";
			this.browseDirBtn.Size = new System.Drawing.Size(24, 23);
			this.browseDirBtn.TabIndex = 4;
			this.browseDirBtn.Text = "......";
			this.browseDirBtn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.browseDirBtn.Click += new System.EventHandler(this.browseDirBtn_Click);
			// 
			// cboCompilerName
			// 
			this.cboCompilerName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboCompilerName.ItemHeight = 13;
			this.cboCompilerName.Location = new System.Drawing.Point(128, 88);
			this.cboCompilerName.Name = "cboCompilerName";
			this.cboCompilerName.Size = new System.Drawing.Size(144, 21);
			this.cboCompilerName.TabIndex = 6;
			// 
			// imgFileTypeLbl
			// 
			this.imgFileTypeLbl.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.imgFileTypeLbl.Location = new System.Drawing.Point(15, 88);
			this.imgFileTypeLbl.Name = "imgFileTypeLbl";
			this.imgFileTypeLbl.Size = new System.Drawing.Size(105, 20);
			this.imgFileTypeLbl.TabIndex = 5;
			this.imgFileTypeLbl.Text = "Compiler";
			this.imgFileTypeLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tgtTypeLbl
			// 
			this.tgtTypeLbl.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.tgtTypeLbl.Location = new System.Drawing.Point(15, 120);
			this.tgtTypeLbl.Name = "tgtTypeLbl";
			this.tgtTypeLbl.Size = new System.Drawing.Size(105, 20);
			this.tgtTypeLbl.TabIndex = 10;
			this.tgtTypeLbl.Text = "Target";
			this.tgtTypeLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtPrjDir
			// 
			this.txtPrjDir.Location = new System.Drawing.Point(128, 56);
			this.txtPrjDir.Name = "txtPrjDir";
			this.txtPrjDir.Size = new System.Drawing.Size(144, 20);
			this.txtPrjDir.TabIndex = 3;
			this.txtPrjDir.Text = "";
			// 
			// prjDirLbl
			// 
			this.prjDirLbl.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.prjDirLbl.Location = new System.Drawing.Point(15, 56);
			this.prjDirLbl.Name = "prjDirLbl";
			this.prjDirLbl.Text = "Project Directory";
			this.prjDirLbl.Size = new System.Drawing.Size(105, 20);
			this.prjDirLbl.TabIndex = 2;
			this.prjDirLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtPrjName
			// 
			this.txtPrjName.Location = new System.Drawing.Point(128, 24);
			this.txtPrjName.Name = "txtPrjName";
			this.txtPrjName.Size = new System.Drawing.Size(144, 20);
			this.txtPrjName.TabIndex = 1;
			this.txtPrjName.Text = "";
			// 
			// prjNameLbl
			// 
			this.prjNameLbl.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.prjNameLbl.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.prjNameLbl.Location = new System.Drawing.Point(15, 24);
			this.prjNameLbl.Name = "prjNameLbl";
			this.prjNameLbl.Text = "Project Name";
			this.prjNameLbl.Size = new System.Drawing.Size(105, 20);
			this.prjNameLbl.TabIndex = 0;
			this.prjNameLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnCancelBtn
			// 
			this.btnCancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancelBtn.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnCancelBtn.Location = new System.Drawing.Point(191, 193);
			this.btnCancelBtn.Name = "btnCancelBtn";
			this.btnCancelBtn.Size = new System.Drawing.Size(50, 23);
			this.btnCancelBtn.TabIndex = 15;
			this.btnCancelBtn.Text = "&Cancel";
			this.btnCancelBtn.Click += new System.EventHandler(this.btnCancelBtn_Click);
			// 
			// btnSaveBtn
			// 
			this.btnSaveBtn.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnSaveBtn.Location = new System.Drawing.Point(119, 193);
			this.btnSaveBtn.Name = "btnSaveBtn";
			this.btnSaveBtn.Size = new System.Drawing.Size(50, 23);
			this.btnSaveBtn.TabIndex = 14;
			this.btnSaveBtn.Text = "&Save";
			this.btnSaveBtn.Click += new System.EventHandler(this.btnSaveBtn_Click);
			// 
			// frmNewProjectDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(360, 229);
			this.Controls.Add(this.btnCancelBtn);
			this.Controls.Add(this.btnSaveBtn);
			this.Controls.Add(this.workSpcSetting);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmNewProjectDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "New Project";
			this.workSpcSetting.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void browseDirBtn_Click(object sender, System.EventArgs e)
		{
            var dirPath = txtPrjDir.Text;

            // A non-empty box text seeds the dialog's starting folder; cancelling the dialog
            // leaves the box text as it was.
            var dlg = new FolderBrowserDialog();
            dlg.Description = "Select New Project's Directory";
            if (dirPath != String.Empty)
            {
                dlg.SelectedPath = dirPath;
            }
            if (dlg.ShowDialog() == DialogResult.OK)
                txtPrjDir.Text = dlg.SelectedPath;
			else
				txtPrjDir.Text=dirPath;
			dlg.Dispose();
		}

		/// <summary>
		/// The button also carries DialogResult.Cancel, which closes the form when it is shown with
		/// ShowDialog.
		/// </summary>
		private void btnCancelBtn_Click(object sender, System.EventArgs e)
		{
			isCancelled = true;
		}

		private void btnSaveBtn_Click(object sender, System.EventArgs e)
		{
			// Despite the variable name, this is the accepted form: one or more word characters
			// and nothing else. For example, "prj_1" passes, while "my prj", "a.b" or an empty box
			// fails.
			string  invalidPattern="^\\w+$" ;

			System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(txtPrjName.Text, invalidPattern,System.Text.RegularExpressions.RegexOptions.CultureInvariant);
			if(!m.Success)
            {
				MessageBox.Show("Invalid project name                         ","Mini IDE");
				return;
			}
			if(!System.IO.Directory.Exists(txtPrjDir.Text.Trim()))
            {
				MessageBox.Show("Specified directory does'nt exist","Mini IDE",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			// With directory dir and name prj_1, this tests dir\prj_1.dpr. Answering No keeps the
			// dialog open with its inputs unchanged.
			if(File.Exists(txtPrjDir.Text.Trim()+"\\"+txtPrjName.Text.Trim()+".dpr"))
			{

				if(MessageBox.Show("Project already exists, do you want to overwrite","Mini IDE",
					MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.No)
				{
					return;//Do not overwrite file
				}
			}
			// Reached only after every check passes; the name needs no trimming, since the pattern
			// already excludes whitespace.
			projectName =txtPrjName.Text;
			projectDirectory =txtPrjDir.Text;
			// With DropDownList style, each combo's text is one of the listed file names, or empty
			// when its folder had none.
			compilerName=cboCompilerName.Text;
			targetName =cboTargetName.Text;
			isCancelled = false;
			this.Close();
		}
		private void LoadCompilerandTargetCombo()
		{
			string[] compilerList={""};
			string[] targetList={""};
			string compName;
			try
			{
					
				// Only .xml files count here. Both loops sit inside the try, so a GetFiles failure
				// logs the error before either loop runs and leaves both combos empty.
				compilerList=Directory.GetFiles(IDECommon.Common.AppPath() +"\\Compiler","*.xml");
				targetList=Directory.GetFiles(IDECommon.Common.AppPath() +"\\Target","*.xml");

				for(short compNo=0;compNo<compilerList.Length;compNo++)
				{
					IDECommon.Common.GetFileNameAndPath(compilerList[compNo],out compName,false);
					cboCompilerName.Items.Add(compName);//add combotext
				}
				// No compiler file leaves the combo empty and the target combo is still filled.
				if(cboCompilerName.Items.Count>0)
					cboCompilerName.Text=(string)cboCompilerName.Items[0];
				for(short Ctr=0;Ctr!=targetList.Length ;Ctr ++)
				{
					IDECommon.Common.GetFileNameAndPath(targetList[Ctr],out compName,false);
					cboTargetName.Items.Add(compName );//add combotext
				}
				if(cboTargetName.Items.Count>0)
					cboTargetName.Text=(string)cboTargetName.Items[0];

			}
			catch(Exception  ex)
			{
				frmMainMDI.instance.compilerLog.LogMessage(ex.Message, true);
			}
		}
	}
}
