// Stand-in for the MiniMon board debugger's window, which the IDE loads by reflection from the
// folder recorded in the registry. No target board exists here: it shows the debugger project it
// was given and says that no board is attached. "MiniMonGUI.exe /install" records its folder in the
// registry, as the debugger's installer does.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MiniMon
{
	public delegate void StopDebuggingHandler();

	public class MMMainForm : Form
	{
		TextBox project = new TextBox();
		Label status = new Label();
		Button stop = new Button();

		public event StopDebuggingHandler stopMMDebugging;

		public MMMainForm()
		{
			Text = "MiniMon";
			project.Multiline = true;
			project.ReadOnly = true;
			project.ScrollBars = ScrollBars.Both;
			project.Dock = DockStyle.Fill;
			status.Dock = DockStyle.Bottom;
			stop.Text = "Stop Debugging";
			stop.Dock = DockStyle.Top;
			stop.Click += delegate { StopDebugging(); };
			Controls.Add(project);
			Controls.Add(status);
			Controls.Add(stop);
		}

		public string ProjectText { get { return project.Text; } }
		public string Status { get { return status.Text; } }

		public void OpenProject(string path, Size size, Point location)
		{
			StartPosition = FormStartPosition.Manual;
			Size = size;
			Location = location;
			Text = "MiniMon - " + path;
			project.Text = File.ReadAllText(path).Replace("\n", Environment.NewLine);
		}

		public void Connect()
		{
			status.Text = "No target board is attached";
		}

		/// <summary>
		/// The user closing the window stops debugging too: the IDE hides it and comes back. When
		/// the application ends, the window just closes.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (e.CloseReason != CloseReason.UserClosing)
				return;
			e.Cancel = true;
			StopDebugging();
		}

		void StopDebugging()
		{
			if (stopMMDebugging != null)
				stopMMDebugging();
		}

		[STAThread]
		static void Main(string[] args)
		{
			if (args.Length == 1 && args[0] == "/install")
			{
				RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Pelrebex Technologies\MiniIDE\MiniMon");
				key.SetValue("INSTALLDIR", AppDomain.CurrentDomain.BaseDirectory);
				key.Close();
				Console.WriteLine("MiniMon recorded at " + AppDomain.CurrentDomain.BaseDirectory);
				return;
			}
			Application.Run(new MMMainForm());
		}
	}
}
