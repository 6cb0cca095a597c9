using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace NormeMex
{
	/// <summary>
	/// Summary description for HelpWin.
	/// </summary>
	public class HelpWin : System.Windows.Forms.Form
	{
		
		private AxSHDocVw.AxWebBrowser axWebBrowser;

		private System.ComponentModel.Container components = null;

		public HelpWin()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Clearing the shared instance here means the next ShowURL creates a new window
			// instead of reusing a disposed one; a separate window leaves it alone.
			if(_inst == this) _inst = null;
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(HelpWin));
			this.axWebBrowser = new AxSHDocVw.AxWebBrowser();
			((System.ComponentModel.ISupportInitialize)(this.axWebBrowser)).BeginInit();
			this.SuspendLayout();
			// 
			// axWebBrowser
			// 
			this.axWebBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
			this.axWebBrowser.Enabled = true;
			this.axWebBrowser.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axWebBrowser.OcxState")));
			this.axWebBrowser.Size = new System.Drawing.Size(920, 528);
			this.axWebBrowser.TabIndex = 0;
			// 
			// HelpWin
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.ClientSize = new System.Drawing.Size(920, 528);
			this.Controls.Add(this.axWebBrowser);
			this.Name = "HelpWin";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Help";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.HelpWin_Closing);
			((System.ComponentModel.ISupportInitialize)(this.axWebBrowser)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
		
		static HelpWin _inst = null;

		static Form _AppWin;
		public static Form AppWin
		{
			set
			{
				_AppWin = value; 
			}
		}

		/// <summary>
		/// A true bUseNewWin opens a separate window each call; false reuses one shared MDI child
		/// of AppWin.
		/// </summary>
		public static void ShowURL(string URL, bool bUseNewWin)
		{
			object nullObject = null;
			String empty = "";
			object str1 = empty;
			object str2 = empty;
			object str3 = empty;

			try
			{
				HelpWin f;
				if(bUseNewWin) 
				{f = new HelpWin();}
				else
				{
					if(_inst == null)
					{_inst = new HelpWin(); _inst.MdiParent = _AppWin;}

					f = _inst;
				}

				if(!f.Visible) 
				{f.Show();}

				// Flags are passed as null and the other optional arguments as empty strings.
				f.axWebBrowser.Navigate(URL, ref nullObject, ref str2, ref str1, ref str3);
			}
			catch(Exception ex)
			{
				frmMainMDI.instance.compilerLog.LogMessage("Could'nt open the Help file: " + ex.Message,true);
			}
		}

		private void HelpWin_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Only the shared window is forgotten on close; extra windows are not tracked.
			if((HelpWin)(sender) == _inst){ _inst = null;}
		}
	}
}
