/*
 * Form that lets the user pick a compiler and a target from the files in the Compiler and Target
 * folders beside the executable. The constructor fills both combos once. After the form closes,
 * the caller reads GetCompilerName, GetTargetName and OkCancel. The OK and Cancel buttons record
 * their choice in okCancel and then close the form. The combos keep the default editable style, so
 * the returned names are whatever text the boxes hold, whether typed or picked.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.XPath;
using System.IO;
using static NormeMex.IDECommon;


namespace NormeMex
{
	public class frmNewProject : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox cboCompiler;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox cboTarget;
		private System.Windows.Forms.Button cmdOk;
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.TextBox textBox1;
		/// <summary>
		/// OK or CANCEL; starts at CANCEL so closing without a button reads as Cancel.
		/// </summary>
		private byte okCancel=CANCEL;
		private System.ComponentModel.Container components = null;
		public frmNewProject()
		{
			InitializeComponent();
			// Must run after InitializeComponent, because it adds items to combos that
			// InitializeComponent creates.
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
			this.cboCompiler = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.cboTarget = new System.Windows.Forms.ComboBox();
			this.cmdOk = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// cboCompiler
			// 
			this.cboCompiler.Location = new System.Drawing.Point(128, 48);
			this.cboCompiler.Name = "cboCompiler";
			this.cboCompiler.Size = new System.Drawing.Size(200, 21);
			this.cboCompiler.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(48, 48);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 23);
			this.label1.TabIndex = 1;
			this.label1.Text = "Compiler ";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(48, 104);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(64, 23);
			this.label2.TabIndex = 2;
			this.label2.Text = "Target";
			// 
			// cboTarget
			// 
			this.cboTarget.Location = new System.Drawing.Point(128, 104);
			this.cboTarget.Name = "cboTarget";
			this.cboTarget.Size = new System.Drawing.Size(200, 21);
			this.cboTarget.TabIndex = 3;
			// 
			// cmdOk
			// 
			this.cmdOk.Location = new System.Drawing.Point(128, 168);
			this.cmdOk.Name = "cmdOk";
			this.cmdOk.TabIndex = 4;
			this.cmdOk.Text = "&OK";
			this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
			// 
			// cmdCancel
			// 
			this.cmdCancel.Location = new System.Drawing.Point(256, 168);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.TabIndex = 5;
			this.cmdCancel.Text = "&Cancel";
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(480, 88);
			this.textBox1.Name = "textBox1";
			this.textBox1.TabIndex = 6;
			this.textBox1.Text = "textBox1";
			this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
			// 
			// frmNewProject
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(560, 229);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.cmdOk);
			this.Controls.Add(this.cboTarget);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.cboCompiler);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmNewProject";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select Compiler and Device";
			this.ResumeLayout(false);

		}
		#endregion
		private void LoadCompilerandTargetCombo()
		{
				
			string[] compilerList={""};
			string[] targetList={""};
			string compName;
			try
			{
				// Every file is listed whatever its extension; each combo entry is the name
				// GetFileNameAndPath gives back for one path.
				compilerList=Directory.GetFiles(Application.StartupPath +"\\Compiler","*.*");
				targetList=Directory.GetFiles(Application.StartupPath +"\\Target","*.*");
			}
			catch(Exception  ex)
			{
				// If a GetFiles call throws, the error is logged and any list not yet assigned
				// keeps its one-element {""} default. Its loop then still runs once, on an empty
				// path.
				frmMainMDI.instance.compilerLog.LogMessage(ex.Message, true);
			}
			


			for(short  compNo=0;compNo<compilerList.Length;compNo++)
			{
				IDECommon.Common.GetFileNameAndPath(compilerList[compNo],out compName,false);
				cboCompiler.Items.Add(compName);//add combotext
			}
			// An empty folder leaves the combo empty.
			if(cboCompiler.Items.Count>0)
				cboCompiler.Text=(string)cboCompiler.Items[0];
			for(short Ctr=0;Ctr!=targetList.Length ;Ctr ++){
				IDECommon.Common.GetFileNameAndPath(targetList[Ctr],out compName,false);
				cboTarget.Items.Add(compName );//add combotext
			}
			if(cboTarget.Items.Count>0)
				cboTarget.Text=(string)cboTarget.Items[0];

		}
		public string GetCompilerName
		{
			get
			{
				string cmpName = cboCompiler.Text;
				return cmpName;
			}
		}

		public string GetTargetName
		{
			get
			{
				return cboTarget.Text;
			}
		}

		public byte OkCancel
		{
			get
			{
				return this.okCancel;
			}
		}
		private void cmdOk_Click(object sender, System.EventArgs e)
		{
			okCancel =OK;
			this.Close();
		}

		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			okCancel =CANCEL;
			this.Close();
		}

		private void textBox1_TextChanged(object sender, System.EventArgs e)
		{
		
		}
	}
}
