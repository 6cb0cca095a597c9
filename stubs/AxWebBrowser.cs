// Stand-in for the ActiveX web browser (AxSHDocVw.AxWebBrowser) that HelpWin hosts. No browser
// engine runs here: the control only shows the address it was asked to open.
using System.ComponentModel;
using System.Windows.Forms;

namespace AxSHDocVw
{
	public class AxWebBrowser : Label, ISupportInitialize
	{
		public AxHost.State OcxState { get; set; }

		public void BeginInit() { }

		public void EndInit() { }

		public void Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers)
		{
			Text = URL;
		}
	}
}
