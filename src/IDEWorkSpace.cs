/*
 * Holds one shared workspace: a name, the path of its XML file, and an ordered list of projects
 * that callers address by index. Projects are appended at the end, and each add makes the new one
 * current, which is the one RemoveProject acts on. OpenExistingWorkSpace and SaveWorkSpace read
 * and write Project elements with Name, Path and ActivePrj attributes, storing project paths
 * relative to the workspace folder. BuildSolution writes a batch script that runs make for each
 * project with sources, starts it through the command shell and returns; formTimer_Tick then
 * copies the growing error log into the compiler log until the process exits. Build controls are
 * disabled while a build runs and enabled again when it ends or fails.
 */
using System;
using System.Reflection;
using System.Xml;
using System.IO;
using System.Collections;
using System.Threading;
using System.Diagnostics;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace NormeMex
{
	/// <summary>
	/// The IDEWorkSpace class
	/// </summary>
	public class IDEWorkSpace
	{
		#region consntants
		/// <summary>
		/// These names serve both for reading and for writing the workspace file, so changing one
		/// changes the format in both directions. SaveWorkSpace writes the attributes in the order
		/// Name, Path, ActivePrj, and OpenExistingWorkSpace expects that order.
		/// </summary>
		public const string ProjectNode="Project";
		public const string ProjectNameAttribute="Name";
		public const string ProjectPathAttribute="Path";
		public const string ActivePrj="ActivePrj";
		public const string WorkSpaceNode="WorkSpace";
		#endregion

		#region singleton instantiation
		/// <summary>
		/// Built when the type loads and handed out by SingleInstance; OpenExistingWorkSpace and
		/// SaveWorkSpace consult SingleInstance rather than this, so they match only on this
		/// instance.
		/// </summary>
		static IDEWorkSpace instance=new IDEWorkSpace(); 
		#endregion

		#region private memebers
		private string workSpaceName=string.Empty;
		private string workSpacePath=string.Empty;
		/// <summary>
		/// Kept beside projects.Count: each add and RemoveProject change both, CloseWorkSpace
		/// resets both, and the loops here run to projectCount.
		/// </summary>
		private short projectCount=0;
		private short currentProjectIndex=0;
		private short activeProjectIndex=0;
		private ArrayList projects= new ArrayList();
 		public long filePos=0; 
		/// <summary>
		/// Set by BuildSolution and read by formTimer_Tick, which closes it once the script has
		/// exited.
		/// </summary>
		private Process makeProcess=null;
		private bool makeProcessing=false;
		#endregion

		#region properties
		public short ProjectCount
		{
			get
			{
				return projectCount;
			}
		}
		public short ActiveProjectIndex
		{
			get
			{
				return activeProjectIndex;
			}
			set
			{
				activeProjectIndex=value;
			}
		}
		public short CurrentProjectIndex
		{
			get
			{
				return currentProjectIndex;
			}
			set
			{
				currentProjectIndex=value;
			}
		}

		/// <summary>
		/// With no projects loaded, indexing the empty list throws.
		/// </summary>
		public IDEProject ActiveProject
		{
			get
			{
				return (IDEProject)projects[ActiveProjectIndex];
			}
		}
		
		public static IDEWorkSpace SingleInstance
		{
			get
			{
				return instance;
			}
		}

		public IDEProject ProjectInstance(short paramProjectIndex)
		{
			return (IDEProject)projects[paramProjectIndex];
		}
		#endregion
		public IDEWorkSpace()
		{
			
		}
		public string WorkSpacePath
		{
			get
			{
				return workSpacePath;
			}
		}
		public string WorkSpaceName
		{
			get
			{
				return workSpaceName;
			}
		}

		#region member functions
		/// <summary>
		/// With two projects loaded, the new one gets index 2, becomes current, and the count rises
		/// to 3.
		/// </summary>
		public void AddNewProject(string ParamPrjName,string ParamFilePath,string ParamCompilerName,
			string ParamDeviceName)
		{
			currentProjectIndex=projectCount;
			projectCount++;
			IDEProject ide=new IDEProject(ParamPrjName,ParamFilePath,ParamCompilerName,ParamDeviceName);
			projects.Add(ide);
		}
		public void AddExistingProject(string ParamFileName,string ParamFilePath,string paramprojActive)
		{
			currentProjectIndex=projectCount;
			projectCount++;
			IDEProject ide=new IDEProject(ParamFileName,ParamFilePath,paramprojActive);
			projects.Add(ide);
		}
		public void AddDptProject(string paramFileName,string ParamFilePath,string paraCompiler,
			string paraDevice,ArrayList paraFilesList)
		{
			currentProjectIndex=projectCount;
			projectCount++;
			IDEProject ide=new IDEProject(paramFileName,ParamFilePath,paraCompiler,
				paraDevice,paraFilesList);
			projects.Add(ide);
		}
		/// <summary>
		/// Removes the current project. If it was the active one, project 0 becomes active; if the
		/// active one came after it, its index is moved back one so it stays the same project.
		/// </summary>
		public void RemoveProject()
		{
			// currentProjectIndex must name an existing entry, or RemoveAt throws.
			projectCount--;
			projects.RemoveAt(currentProjectIndex);
			if(ActiveProjectIndex == currentProjectIndex)
				ActiveProjectIndex = 0;
			else if (ActiveProjectIndex > currentProjectIndex)
				ActiveProjectIndex = (short)(ActiveProjectIndex-1);
		}
		/*
			Function : NewWorkSpace(string ParamWorkSpaceName,string ParamWorkSpacePath )
			Notes    : Call is provided for new Workspace Creation
		*/
		public void NewWorkSpace(string ParamWorkSpaceName,string ParamWorkSpacePath )
		{	
			// A non-empty path means a workspace is open; it is saved and closed before the new
			// name and path take over.
			if(workSpacePath != string.Empty)
			{
				SaveWorkSpace();
				CloseWorkSpace();
			}

			workSpaceName=ParamWorkSpaceName;
			workSpacePath=ParamWorkSpacePath;
			projectCount=0;
		}
		/*
			Function : OpenExistingWorkSpace(string ParamWorkSpaceName,string ParamWorkSpacePath )
			Notes    : Call is provided for opening an already existing workspace
		*/
		public void OpenExistingWorkSpace(string ParamWorkSpaceName,string ParamWorkSpacePath )
		{
			string projActive="";
			string projname="";
			string projpath="";
			
			// The open workspace is closed here without saving, unlike in NewWorkSpace.
			if(workSpacePath != string.Empty)
				CloseWorkSpace();

			workSpaceName=ParamWorkSpaceName;
			workSpacePath=ParamWorkSpacePath;

			//WorkSpaceName
			XmlTextReader reader = null;
			try
			{
				reader = new XmlTextReader (ParamWorkSpacePath);
				reader.XmlResolver = null;
				while (reader.Read ())
				{
					// Attributes are taken by position and checked by name; if one is missing, the
					// variable keeps the value set by the previous Project element.
					if(reader.Name == ProjectNode)
					{
						reader.MoveToNextAttribute();
						if((reader.Name == ProjectNameAttribute)&&(reader.NodeType != XmlNodeType.Notation))
						{
							projname = reader.Value;
						}
						reader.MoveToNextAttribute();
						if((reader.Name == ProjectPathAttribute)&&(reader.NodeType != XmlNodeType.Notation))
						{
							projpath = reader.Value;
						}

						reader.MoveToNextAttribute();
						if ((reader.Name == ActivePrj)&&(reader.NodeType != XmlNodeType.Notation))
						{
							projActive = reader.Value;
						}
	
						if (reader.NodeType != XmlNodeType.Notation)
						{
							// A path that contains neither the workspace folder nor a root
							// is taken as relative to the workspace folder, the reverse of the
							// trimming done in SaveWorkSpace.
							if (projpath.IndexOf(IDECommon.Common.getFilePath(workSpacePath)) == -1 & !Path.IsPathRooted(projpath))
								projpath = IDECommon.Common.getFilePath(workSpacePath) + projpath;
				
							if (File.Exists(projpath))
							{
								// The first project loaded is made active whatever its flag says,
								// because the count is still zero.
								if(IDEWorkSpace.SingleInstance.ProjectCount <=0)
									AddExistingProject(projname,projpath,"Yes");
								else
									AddExistingProject(projname,projpath,projActive);
							}
							else
								MessageBox.Show(projname + " not found in the specified path" ,"Project file not found",
								MessageBoxButtons.OK,MessageBoxIcon.Warning);
						}
					}
				}
				reader.Close ();
			}
			catch(Exception e)
			{
				// Projects added before the error stay in the list.
				frmMainMDI.instance.compilerLog.LogMessage(e.Message,true);
				if(reader != null)
					reader.Close();
			}
			
		}
		/*
			Function : SaveWorkSpace()
			Notes    : Call is provided for saving the current workspace
		*/
		public void SaveWorkSpace()
		{
			try
			{
				XmlTextWriter writer=new XmlTextWriter(workSpacePath,null);
				writer.Formatting=Formatting.Indented;
				IDEProject ide;
				writer.WriteStartDocument();
				writer.WriteStartElement(WorkSpaceNode);
				for(short i=0;i<projectCount;++i)
				{
					ide=(IDEProject)projects[i];
					writer.WriteStartElement(ProjectNode);
					writer.WriteAttributeString(ProjectNameAttribute,ide.ProjectName);
					// Every occurrence of the workspace folder text is removed from the project
					// path, so projects under that folder are saved relative to it.
					writer.WriteAttributeString(ProjectPathAttribute,ide.ProjectPath.Replace(IDECommon.Common.getFilePath(workSpacePath),""));
					// Exactly one project, the one at ActiveProjectIndex, is written with Yes.
					if(IDEWorkSpace.SingleInstance.ActiveProjectIndex == i)
					{
						writer.WriteAttributeString(ActivePrj,"Yes");
					}
					else
					{
						writer.WriteAttributeString(ActivePrj,"No");
					}
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
				writer.WriteEndDocument();
				writer.Flush();
				writer.Close();
			}
			catch(Exception e)
			{
				frmMainMDI.instance.compilerLog.LogMessage(e.Message,true);
			}
		}
		/*
			Function : CloseWorkSpace()
			Notes    : Call is provided for closing the current workspace
		*/
		public void CloseWorkSpace()
		{
			try
			{
				frmEditSource fes;
				// Editor windows are closed before the project list is emptied.
				foreach(Form frm in frmMainMDI.instance.MdiChildren)
				{
					fes = (frmEditSource)frm;
					fes.BringToFront();
					fes.Close();
				}

				ActiveProjectIndex=0;
				currentProjectIndex=0;
				projectCount=0;
				workSpacePath=string.Empty;
				workSpaceName=string.Empty;
				projects.RemoveRange(0,projects.Count);
			}
			catch(Exception e)
			{
				frmMainMDI.instance.compilerLog.LogMessage(e.Message,true);
			}
		}
		/*
			Function : CheckForDuplicateProject(string paramProjectPath)
			Notes    : Call is provided for checking for duplicate project addition
		*/
		public bool CheckForDuplicateProject(string paramProjectPath)
		{	
			// Paths are compared as exact strings, so the same file written with different case or
			// form is not found.
			for(short i=0;i<projectCount;++i)
			{
				IDEProject ide=(IDEProject)projects[i];
				if(ide.ProjectPath == paramProjectPath)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Called on each timer tick while a build runs; it copies whatever the script has added to
		/// the error log since the last tick.
		/// </summary>
		private void formTimer_Tick(object sender, System.EventArgs e)
		{
			try
			{
				string	opLine=string.Empty;
				// Whether make has exited is taken before reading, so its last lines are read
				// before the log is closed.
				bool exited=makeProcess.HasExited;
				// ReadLine returns null at the current end of the file, not only at the end of the
				// build; the reader keeps its position, so the next tick resumes from there.
				while((opLine=frmMainMDI.instance.formerrorReader.ReadLine())!=null)
				{ 
					frmMainMDI.instance.compilerLog.LogMessage(opLine,false);
				}
				if (exited)
				{
					// Detached so that the next build, which attaches the handler again, does not
					// run it twice per tick.
					frmMainMDI.instance.formTimer.Tick-=new EventHandler(formTimer_Tick);
					frmMainMDI.instance.formTimer.Stop();
					frmMainMDI.instance.formerrorReader.Close();
					frmMainMDI.instance.formStream.Close();
					makeProcess.Close();
					makeProcessing = false;
					ToolbarBtnEnDisable(true);

					frmMainMDI.instance.compilerLog.CheckBldSuccess();
					frmMainMDI.instance.compilerLog.EnsureLastItemVisible();
	
				}
				return;
			}
			catch(Exception ex)
			{
				frmMainMDI.instance.compilerLog.LogMessage(ex.Message,true);
				makeProcess.Close();
				frmMainMDI.instance.formTimer.Tick-=new EventHandler(formTimer_Tick);
				frmMainMDI.instance.formTimer.Stop();
				frmMainMDI.instance.formerrorReader.Close();
				frmMainMDI.instance.formStream.Close();
				makeProcessing = false;
				ToolbarBtnEnDisable(true);
			}

		}
		/// <summary>
		/// Does the same as BuildMenuItmsEnDisable and then also refreshes the debug menu items for
		/// the active project.
		/// </summary>
		public void ToolbarBtnEnDisable(bool paraBool)
		{
			frmMainMDI.instance.tbButtonBuild.Enabled=paraBool;
			frmMainMDI.instance.tButtonBldSoln.Enabled=paraBool;
			frmMainMDI.instance.tbButtonDebug.Enabled=paraBool;
			frmMainMDI.instance.tbButtonRebuild.Enabled=paraBool;

			frmMainMDI.instance.menuItemBBuild.Enabled=paraBool;
			frmMainMDI.instance.menuItemRebuild.Enabled=paraBool;
			frmMainMDI.instance.menuItemBldSoln.Enabled=paraBool;
			frmMainMDI.instance.menuItemDebug.Enabled=paraBool;
			frmMainMDI.instance.menuItemDownLoad.Enabled=paraBool;
			frmMainMDI.instance.menuItemRun.Enabled=paraBool;

			if(paraBool)
			{
				frmMainMDI.instance.tbButtonBuild.ToolTipText="Build Active Project";
				frmMainMDI.instance.tButtonBldSoln.ToolTipText="Build Solution";
				frmMainMDI.instance.tbButtonDebug.ToolTipText="Debug Active Project";
			}
			else
			{
				frmMainMDI.instance.tbButtonBuild.ToolTipText="Build Processing";
				frmMainMDI.instance.tButtonBldSoln.ToolTipText="Build Processing";
				frmMainMDI.instance.tbButtonDebug.ToolTipText="Build Processing";
			}
			frmMainMDI.instance.UpdateDebugMenuItems(ActiveProjectIndex);

		}
		public void BuildMenuItmsEnDisable(bool paraBool)
		{
			frmMainMDI.instance.tbButtonBuild.Enabled=paraBool;
			frmMainMDI.instance.tButtonBldSoln.Enabled=paraBool;
			frmMainMDI.instance.tbButtonDebug.Enabled=paraBool;
			frmMainMDI.instance.tbButtonRebuild.Enabled=paraBool;

			frmMainMDI.instance.menuItemBBuild.Enabled=paraBool;
			frmMainMDI.instance.menuItemRebuild.Enabled=paraBool;
			frmMainMDI.instance.menuItemBldSoln.Enabled=paraBool;
			frmMainMDI.instance.menuItemDebug.Enabled=paraBool;
			frmMainMDI.instance.menuItemDownLoad.Enabled=paraBool;
			frmMainMDI.instance.menuItemRun.Enabled=paraBool;

			if(paraBool)
			{
				frmMainMDI.instance.tbButtonBuild.ToolTipText="Build Active Project";
				frmMainMDI.instance.tButtonBldSoln.ToolTipText="Build Solution";
				frmMainMDI.instance.tbButtonDebug.ToolTipText="Debug Active Project";
			}
			else
			{
				frmMainMDI.instance.tbButtonBuild.ToolTipText="Build Processing";
				frmMainMDI.instance.tButtonBldSoln.ToolTipText="Build Processing";
				frmMainMDI.instance.tbButtonDebug.ToolTipText="Build Processing";
			}
		}

		/// <summary>
		/// Returns once make has started; the build finishes later in formTimer_Tick.
		/// </summary>
		public void BuildSolution()
		{
			string path="";
			StreamWriter makefile=null;
			// The loop moves ActiveProjectIndex through each project while checking and preparing
			// it, so the caller's choice is saved here and restored afterwards.
			short activePrjIndex = ActiveProjectIndex;
			makeProcessing=true;
			BuildMenuItmsEnDisable(false);
			SaveFilesOfAllproject();
			frmMainMDI.instance.compilerLog.ClearMessages();
			try
			{
				string strAppPathNew=Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
				// The assembly's location is a plain directory path.
				strAppPathNew=strAppPathNew.Replace(@"file:\","");
				string strMake=strAppPathNew+@"\make\make.exe";
				strMake=IDECommon.Common.ToShortPathName(strMake);
				// The log path is kept in two forms: the full one for the file checks here, and
				// the short one written into the batch script.
				string errLogPath=Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)+@"\make";
				errLogPath=errLogPath.Replace(@"file:\","");
				string shortErrlog=IDECommon.Common.ToShortPathName(errLogPath);
	
				errLogPath+=@"\errorlog.txt";
				shortErrlog+=@"\errorlog.txt";

				string strMakeFile=Path.Combine(strAppPathNew,"make","makes.bat");
				FileInfo f=new FileInfo(errLogPath);
				if(f.Exists)
				{
					f.Delete();
				}

				makefile=new StreamWriter(strMakeFile);
				// The first project that has sources creates the log with > and later ones append
				// with >>. If projects 0 and 2 have sources, project 0's echo uses > and project
				// 2's uses >>; the make lines always append.
				string concatMode = ">";
				short tempCounter = 0;
	
				for(short counter=0;counter<projectCount;++counter)
				{
					ActiveProjectIndex = counter;
					if(ProjectInstance(counter).CompilerCheck())
					{
						ProjectInstance(counter).ForBldSoln();
						if(ProjectInstance(counter).fileManager.GetSourceList().Count > 0)
						{
							if(tempCounter > 0)
								concatMode = ">>";
							makefile.WriteLine("Echo ~~..~~ Compiling...." + ProjectInstance(counter).ProjectName + " " + concatMode + " \"" + shortErrlog + "\" 2>&1");
							makefile.WriteLine("cd \"" + IDECommon.Common.getFilePath(ProjectInstance(counter).ProjectPath) + "\"");
							// Each project's make runs with its compiler folders on Path, and the
							// script then restores the Path value read here, so one project's
							// settings do not carry over to the next.
							path=System.Environment.GetEnvironmentVariable("Path");
							// If the project has no CompInstalPath entry, comp is null and reading
							// varValue throws, which is handled by the catch below.
							IDEVar comp=(IDEVar)ProjectInstance(counter).VarMap["CompInstalPath"];
							makefile.WriteLine("Path = "+comp.varValue+";"+comp.varValue+@"\bin");
							makefile.WriteLine("\""+strMake + "\" -f \"" + IDECommon.Common.getFilePath(ProjectInstance(counter).ProjectPath) + ProjectInstance(counter).ProjectName+"_makefile\" >> \""+shortErrlog +"\" 2>&1");
							makefile.WriteLine("Path = "+path);
							++tempCounter;
						}
						else
						{
							System.Windows.Forms.MessageBox.Show("Can't build for the project " + ProjectInstance(counter).ProjectName + ", no source files", "Mini IDE", 
								System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Question);
						}
					}
				}
				ActiveProjectIndex = activePrjIndex;
				makefile.Flush();
				makefile.Close();
		
				// When no project produced script lines, nothing is started and the controls are
				// enabled again at once.
				if(tempCounter == 0)
				{
					ToolbarBtnEnDisable(true);
					return;
				}
				makeProcess = new Process();

				// The command shell runs the batch script with /c and exits when it ends, which is
				// the exit formTimer_Tick waits for.
				makeProcess .StartInfo.FileName = Environment.GetEnvironmentVariable("COMSPEC");
				makeProcess .StartInfo.Arguments = "/c " + IDECommon.Common.ToShortPathName(strMakeFile);
				makeProcess .StartInfo.UseShellExecute = false;
				makeProcess .StartInfo.CreateNoWindow = true;
				makeProcess .StartInfo.RedirectStandardError=false;
				makeProcess .Start();
				f=new FileInfo(errLogPath);
				// Waits at most 100 rounds of 100 ms, about ten seconds, for the script's first
				// echo to create the log.
				uint safety=0;
				while(!f.Exists)
				{
					if(safety==100)
					{
						System.Windows.Forms.MessageBox.Show("Error in creating ErrorLog.txt");
						makeProcess.Close();
						makeProcessing=false;
						IDEWorkSpace.SingleInstance.ToolbarBtnEnDisable(true);
						return;
					}
					Thread.Sleep(100);
					f=new FileInfo(errLogPath);
					safety++;
				}
				// FileShare.ReadWrite lets the log be read while the script is still writing to
				// it.
				frmMainMDI.instance.formStream=f.Open(FileMode.Open, System.IO.FileAccess.Read,FileShare.ReadWrite);
				frmMainMDI.instance.formerrorReader=new StreamReader(frmMainMDI.instance.formStream);
				frmMainMDI.instance.formTimer.Start();
				frmMainMDI.instance.formTimer.Tick+=new EventHandler(formTimer_Tick);
			}
			catch(IOException ioExcept)
			{
				frmMainMDI.instance.compilerLog.LogMessage(ioExcept.Message,true);
				makeProcessing=false;
				ToolbarBtnEnDisable(true);
			}
			catch(Exception except)
			{
				frmMainMDI.instance.compilerLog.LogMessage(except.Message,true);
				makeProcessing=false;
				ToolbarBtnEnDisable(true);
			}
			finally
			{
				// A project that fails inside the loop must not leave the script open or another
				// project active.
				ActiveProjectIndex = activePrjIndex;
				if(makefile != null)
					makefile.Close();
			}
		}

		/// <summary>
		/// Opens the file in the first project whose file manager returns an editor. paracord holds
		/// top,left,width,height; for "10,20,400,300" the window is placed at top 10, left 20, 400
		/// wide and 300 high. Any negative value minimizes it and leaves its size as it was, and a
		/// value that is not a number throws FormatException.
		/// </summary>
		public void OpenWinds(string paraflName, string paracord)
		{
			frmEditSource editForm=null;
			string[] parsedCord = null;
			foreach(IDEProject ide in projects)
			{
				editForm = ide.fileManager.OpenFileForEditing(paraflName, -1);
				if(editForm != null)
				{
					frmMainMDI.instance.UpdateMenuAfterWorkSpace();
					parsedCord = Regex.Split(paracord,",");
					if(parsedCord.Length == 4)
					{
						if((int.Parse(parsedCord[0])<0) || (int.Parse(parsedCord[1])<0) || (int.Parse(parsedCord[2])<0) || (int.Parse(parsedCord[3])<0))
						{
							editForm.WindowState = FormWindowState.Minimized;	
							return;
						}
						editForm.Top=int.Parse(parsedCord[0]);
						editForm.Left=int.Parse(parsedCord[1]);
						editForm.Width=int.Parse(parsedCord[2]);
						editForm.Height=int.Parse(parsedCord[3]);
					}
					break;
				}
			}
		}

		/// <summary>
		/// Called before the script is written, so that make sees what is in the open editors.
		/// </summary>
		private void SaveFilesOfAllproject()
		{
			for(short prjCnt = 0; prjCnt < projectCount; ++prjCnt)
				ProjectInstance(prjCnt).fileManager.SaveAllFiles();
		}

		/// <summary>
		/// Sets the flag on every project; any error is discarded by the empty catch.
		/// </summary>
		public void ForceMakeFileGen()
		{
			try
			{
				for(short counter = 0; counter < projectCount; ++counter)
					ProjectInstance(counter).settingChnged = true;
			}
			catch
			{
			}
		}

		#endregion

	}

	/// <summary>
	/// Handlers receive the editor form and the name of its file.
	/// </summary>
	public delegate void FileSzChangedHandler(frmEditSource sender,string fileName);
}
