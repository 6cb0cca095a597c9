using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using NormeMex;

namespace MiniIDE.Tests
{
	/// <summary>
	/// Shared set-up: a registry and a folder of its own for each run, the shell stand-in as
	/// COMSPEC, and the main window made as Main makes it.
	/// </summary>
	public static class TestEnv
	{
		static readonly string root = Path.Combine(Path.GetTempPath(), "miniide-tests-" + Guid.NewGuid().ToString("N"));
		static int folders;
		static System.Collections.Generic.List<Timer> waiting = new System.Collections.Generic.List<Timer>();

		static TestEnv()
		{
			Directory.CreateDirectory(root);
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(root, "registry"));
			string repo = Path.GetDirectoryName(typeof(TestEnv).Assembly.Location);
			while (!File.Exists(Path.Combine(repo, "MiniIDE.csproj")))
				repo = Path.GetDirectoryName(repo);
			Environment.SetEnvironmentVariable("COMSPEC", Path.Combine(repo, "stubs", "cmd"));
			RegistryKey debugger = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Pelrebex Technologies\MiniIDE\MiniMon");
			debugger.SetValue("INSTALLDIR", Path.Combine(repo, "bin", "MiniMon") + Path.DirectorySeparatorChar);
			debugger.Close();
		}

		/// <summary>
		/// A new main window with no workspace open, and a fresh folder.
		/// </summary>
		public static string Start()
		{
			foreach (Timer timer in waiting)
				timer.Stop();
			waiting.Clear();
			if (frmMainMDI.instance != null)
			{
				if (IDEWorkSpace.SingleInstance.WorkSpacePath != string.Empty)
					frmMainMDI.instance.CloseWorksSpace();
				frmMainMDI.instance.Dispose();
			}
			frmMainMDI.instance = new frmMainMDI();
			frmMainMDI.instance.Show();
			RecordCompilerPath("sdcc", "/usr");
			string folder = Path.Combine(root, "t" + (++folders));
			Directory.CreateDirectory(folder);
			return folder + Path.DirectorySeparatorChar;
		}

		public static void RecordCompilerPath(string compiler, string path)
		{
			RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Pelrebex Technologies\MiniIDE\" + compiler);
			key.SetValue("INSTALLDIR", path);
			key.Close();
		}

		public static IDEProject NewProject(string folder, string name, params string[] sources)
		{
			return NewProject(folder, name, DialogResult.No, sources);
		}

		/// <summary>
		/// A workspace with one new sdcc/xc888 project holding the given source files; the offer of
		/// the start-up file gets the given answer.
		/// </summary>
		public static IDEProject NewProject(string folder, string name, DialogResult startUp, params string[] sources)
		{
			IDEWorkSpace workspace = IDEWorkSpace.SingleInstance;
			if (workspace.WorkSpacePath == string.Empty)
				workspace.NewWorkSpace("ws", folder + "ws.dws");
			AnswerMessage(new System.Collections.Generic.List<string>(), startUp);
			workspace.AddNewProject(name, folder + name + ".dpr", "sdcc", "xc888");
			IDEProject project = workspace.ProjectInstance(workspace.CurrentProjectIndex);
			project.fileManager.currentDirectoryIndex = 1;
			foreach (string source in sources)
			{
				File.WriteAllText(folder + Path.GetFileName(source.Split('|')[0]), source.Split('|')[1]);
				project.fileManager.OpenFile(source.Split('|')[0], folder + source.Split('|')[0]);
			}
			project.SaveProject();
			workspace.SaveWorkSpace();
			return project;
		}

		public static Form OpenForm(string type)
		{
			foreach (Form form in Application.OpenForms)
				if (form.GetType().Name == type)
					return form;
			return null;
		}

		public static object Get(object target, string field)
		{
			return target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(target);
		}

		public static object Call(object target, string method, params object[] args)
		{
			return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).Invoke(target, args);
		}

		/// <summary>
		/// Acts on the next modal window of the given type (a dialog, or "MessageBoxForm") once it
		/// shows, so that the code that opened it can go on.
		/// </summary>
		public static void WhenShown(string type, Action<Form> act)
		{
			Timer timer = new Timer();
			waiting.Add(timer);
			timer.Interval = 100;
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
				{
					if (form.GetType().Name == type && form.Visible)
					{
						timer.Stop();
						act(form);
						return;
					}
				}
			};
			timer.Start();
		}

		/// <summary>
		/// Answers the next message box with the given button and keeps its text in the list.
		/// </summary>
		public static void AnswerMessage(System.Collections.Generic.List<string> texts, DialogResult answer)
		{
			WhenShown("MessageBoxForm", delegate(Form box)
			{
				texts.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
				box.DialogResult = answer;
			});
		}

		/// <summary>
		/// The rows of the message pane.
		/// </summary>
		public static string Messages()
		{
			ListView list = (ListView)Get(frmMainMDI.instance.compilerLog, "LstCompilerMsg");
			string text = string.Empty;
			foreach (ListViewItem item in list.Items)
				text += item.Text + "\n";
			return text;
		}

		/// <summary>
		/// Runs the window timers until the message pane ends with the Done row.
		/// </summary>
		public static string WaitForDone()
		{
			WaitUntil(delegate { return Messages().Contains("-Done-"); });
			return Messages();
		}

		/// <summary>
		/// Runs the window timers until the condition holds, for at most a minute.
		/// </summary>
		public static void WaitUntil(Func<bool> done)
		{
			DateTime end = DateTime.Now.AddSeconds(60);
			while (!done() && DateTime.Now < end)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(50);
			}
		}
	}
}
