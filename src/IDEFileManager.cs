using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;

namespace NormeMex
{
	/// <summary>
	/// Member of IDEProject. Manages list of all files in the project
	/// </summary>
	public class IDEFileManager
	{
		/// <summary>
		/// Constructor modes: NoDefault gives the three default folders, DefaultDir an empty start.
		/// </summary>
		public enum DefaultDirectories
		{
			NoDefault = 0,
			DefaultDir = 1
		}
		/// <summary>
		/// Contains file info contained in directories(such as Source, Header, and User Directory) 
		/// </summary>
		private ArrayList directoryFileInfo;
		/// <summary>
		/// Directory index of the curently selected file
		/// </summary>
		public short currentDirectoryIndex;
		/// <summary>
		/// File index of the curently selected file
		/// </summary>
		public short currentFileIndex;
		/// <summary>
		/// Contains file info contained in a directory
		/// </summary>
		public struct FileInformation
		{
			public string fileName;
			public string filePath;
			public frmEditSource editWindow;
			public FileInformation(string ParamFileName, string ParamFilePath)
			{
				fileName = ParamFileName;
				filePath = ParamFilePath;
				editWindow = null;
			}
		}
		/// <summary>
		/// Container for directories and their containing files
		/// </summary>
		public struct DirectoryFileInformation
		{
			public string directoryName;
			public ArrayList files;
			public DirectoryFileInformation(string ParamDirectoryName, ArrayList ParamFilesList)
			{
				directoryName = ParamDirectoryName;
				files = ParamFilesList;
			}
		}
		/// <summary>
		/// Mode 0 builds a new project with three empty folders in a fixed order (headers, sources,
		/// resources); mode 1 starts empty so folders can be loaded through AddDirectoryandFiles.
		/// Any other value leaves directoryFileInfo null, and every later member then throws.
		/// </summary>
		public IDEFileManager(short ParamOp)
		{
			switch(ParamOp)
			{
				case 0:
					directoryFileInfo = new ArrayList();
					directoryFileInfo.Add(new DirectoryFileInformation("Header Files", new ArrayList()));
					directoryFileInfo.Add(new DirectoryFileInformation("Source Files", new ArrayList()));
					directoryFileInfo.Add(new DirectoryFileInformation("Resource Files", new ArrayList()));
					break;
				case 1:
					directoryFileInfo = new ArrayList();
					break;
			}
		}
		/// <summary>
		/// Number of directories contained in the project
		/// </summary>
		public short DirectoryCount
		{
			get
			{
				// Counts and indexes are short throughout, so more than 32767 folders or files
				// would wrap when cast.
				return (short) directoryFileInfo.Count;
			}
		}
		/// <summary>
		/// Number of files contained in the specified directory
		/// </summary>
		/// <param name="ParamDirectoryIndex">The index of the directory (position in the directoryFileInfo ArrayList</param>
		/// <returns>The number of files contained in the specified directory</returns>
		public short FileCount(short ParamDirectoryIndex)
		{
			// Throws ArgumentOutOfRangeException for an index outside the folder list; the same
			// holds for all index-taking getters below.
			ArrayList filesList = ((DirectoryFileInformation) directoryFileInfo[ParamDirectoryIndex]).files;
			return (short) filesList.Count;
		}
		/// <summary>
		/// Adds a directory and its files in the project
		/// </summary>
		/// <param name="ParamDirectoyName">The directory name</param>
		/// <param name="ParamFilesList">Arraylist containing files in the new directory</param>
		public void AddDirectoryandFiles(string ParamDirectoyName, ArrayList ParamFilesList)
		{
			//member of DirectoryFileInformation structure
			directoryFileInfo.Add(new DirectoryFileInformation(ParamDirectoyName, ParamFilesList));
		}
		/// <summary>
		/// Directory name of the specified directory index
		/// </summary>
		/// <param name="ParamDirectoryIndex">The specified directory index</param>
		/// <returns>Name of the directory specified</returns>
		public string GetDirectoryName(short ParamDirectoryIndex)
		{
			return ((DirectoryFileInformation) directoryFileInfo[ParamDirectoryIndex]).directoryName;		    
		}
		/// <summary>
		/// Filename of the specified file index and directory index
		/// </summary>
		/// <param name="ParamDirectoryIndex">The specified directory index</param>
		/// <param name="ParamFileIndex">The specified file index</param>
		/// <returns>Name of the specified file</returns>
		public string GetFileName(short ParamDirectoryIndex, short ParamFileIndex)
		{
			ArrayList filesList = ((DirectoryFileInformation) directoryFileInfo[ParamDirectoryIndex]).files;
			return ((FileInformation) filesList[ParamFileIndex]).fileName;
		}
		/// <summary>
		/// File path of the specified file index and directory index
		/// </summary>
		/// <param name="ParamDirectoryIndex">The specified directory index</param>
		/// <param name="ParamFileIndex">The specified file index</param>
		/// <returns>Path and name of the specified file</returns>
		public string GetFilePath(short ParamDirectoryIndex, short ParamFileIndex)
		{
			ArrayList filesList = ((DirectoryFileInformation) directoryFileInfo[ParamDirectoryIndex]).files;
			return ((FileInformation) filesList[ParamFileIndex]).filePath;
		}
		/// <summary>
		/// Returns filename of the file whose file and directory index that is currently selected 
		/// </summary>
		/// <returns>The filename of the file specified</returns>
		public string GetSelectedFileName()
		{
			ArrayList filesList = ((DirectoryFileInformation) directoryFileInfo[currentDirectoryIndex]).files;
			return ((FileInformation) filesList[currentFileIndex]).fileName;
		}
		/// <summary>
		/// Returns file path of the file whose file and directory index that is currently selected 
		/// </summary>
		/// <returns>The filepath of the file specified</returns>
		public string GetSelectedFilePath()
		{
			ArrayList filesList = ((DirectoryFileInformation) directoryFileInfo[currentDirectoryIndex]).files;
			return ((FileInformation) filesList[currentFileIndex]).filePath;
		}
		/// <summary>
		/// Opens a file for editing in the MDI from the current valid FileManager member, and ArrayList member DirectoryFileInformation(a Struct)
		/// DirectoryFileInformation contains: directoryName as string, files as ArrayList
		/// ArrayList files contains: fileName as string, filePath as string, and editWindow as Form
		/// </summary>
		public void  OpenSelectedFileForEditing()
		{
			// FileInformation is a struct, so editFileInfo is a copy; any change to it must be
			// written back into filesList or it is lost.
			ArrayList filesList = ((DirectoryFileInformation) directoryFileInfo[currentDirectoryIndex]).files;
			FileInformation editFileInfo = ((FileInformation) filesList[currentFileIndex]);
			string openFilePath = GetSelectedFilePath();
			// A missing file only shows a warning; no window is created and the stored entry is
			// left unchanged.
			if (!System.IO.File.Exists(openFilePath))
			{
				MessageBox.Show(openFilePath + " not found in the specified path", "Mini IDE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			
			//check for duplicate window
			if (editFileInfo.editWindow == null || editFileInfo.editWindow.IsDisposed)
			{
				// A closed window is disposed, so a new one is made when the stored one is gone;
				// the copy is written back at once so later calls reuse it.
				editFileInfo.editWindow = new frmEditSource(openFilePath, IDECommon.OPEN);
				filesList[currentFileIndex] = editFileInfo;
				editFileInfo.editWindow.Height  = 400;
				editFileInfo.editWindow.Width = 700;
			}

			else
			{
				// With a live window stored, it is matched again against the MDI children by
				// caption text, which holds the file path. If no caption matches, the stored
				// window is kept.
				foreach(Form inst in frmMainMDI.instance.MdiChildren)
				{
					if (inst.Text.Trim()== openFilePath)
					{
						editFileInfo.editWindow = (frmEditSource) inst;
						filesList[currentFileIndex] = editFileInfo;
					}	
				}
			}
			
			if (editFileInfo.editWindow != null)
			{
				// The tree indexes and project index are stamped on every open, so a window
				// reached from elsewhere can find its entry again.
				editFileInfo.editWindow.MdiParent = frmMainMDI.Instance;
				// set for callout from different window
				editFileInfo.editWindow.treeDirIndex = currentDirectoryIndex;
				editFileInfo.editWindow.treeFileIndex = currentFileIndex;
				editFileInfo.editWindow.prjIndex = IDEWorkSpace.SingleInstance.CurrentProjectIndex;
				editFileInfo.editWindow.Show();
				editFileInfo.editWindow.BringToFront();
			}
		}

		/// <summary>
		/// Opens the project file with the given path for editing and moves to the given line
		/// </summary>
		public frmEditSource OpenFileForEditing(string paraFilePath, int paraLineNum)
		{
			DirectoryFileInformation directoryInfo;
			FileInformation fileInfo;
			
			for (short directoryIndex = 0; directoryIndex < DirectoryCount; directoryIndex++)
			{
				directoryInfo = (DirectoryFileInformation) directoryFileInfo[directoryIndex];
				
				for (short fileIndex = 0; fileIndex < FileCount(directoryIndex); fileIndex++)
				{
					fileInfo = (FileInformation) directoryInfo.files[fileIndex];

					// Paths match case-insensitively and ignoring surrounding spaces here, unlike
					// CheckForDuplicateFile, which is case-sensitive.
					if(fileInfo.filePath.ToUpper().Trim()==paraFilePath.ToUpper().Trim())
					{
						//check for duplicate window
						if (fileInfo.editWindow == null || fileInfo.editWindow.IsDisposed)
						{
							fileInfo.editWindow = new frmEditSource(fileInfo.filePath, IDECommon.OPEN);
							// Writes the struct copy back so the new window is remembered for the
							// next call.
							directoryInfo.files[fileIndex] = fileInfo;
							fileInfo.editWindow.Height  = 400;
							fileInfo.editWindow.Width = 700;
						}
						// The tree indexes are stamped as OpenSelectedFileForEditing does, so Save As
						// finds this entry.
						fileInfo.editWindow.treeDirIndex = directoryIndex;
						fileInfo.editWindow.treeFileIndex = fileIndex;
						for (short prjIndex = 0; prjIndex < IDEWorkSpace.SingleInstance.ProjectCount; prjIndex++)
							if (IDEWorkSpace.SingleInstance.ProjectInstance(prjIndex).fileManager == this)
								fileInfo.editWindow.prjIndex = prjIndex;
						fileInfo.editWindow.MdiParent = frmMainMDI.Instance;
						fileInfo.editWindow.Show();
						fileInfo.editWindow.BringToFront();

						fileInfo.editWindow.GotoLinNumber(paraLineNum);
           
						return fileInfo.editWindow;
					}
				}          
			}
            
			// Null when no project file has this path; no window is opened.
			return null;//if not found
		}

		/// <summary>
		/// Adds a source file in the project selected in the tree. 
		/// </summary>
		/// <param name="ParamFileName">The filename of the file</param>
		/// <param name="ParamFilePath">The path/filename of the file</param>
		public void AddNewFile(string ParamFileName, string ParamFilePath)
		{
			// Adds to whichever folder is currently selected, so currentDirectoryIndex must be set
			// first.
			ArrayList filesList = ((DirectoryFileInformation) directoryFileInfo[currentDirectoryIndex]).files;
			FileInformation fileInfo = new FileInformation(ParamFileName, ParamFilePath);
			// NEW passed to the editor here, against OPEN for existing files in OpenFile.
			fileInfo.editWindow = new frmEditSource(ParamFilePath, IDECommon.NEW);
			filesList.Add(fileInfo);
			frmMainMDI.Instance.CurrentProjectObj.flChanged = true;
		}

		/// <summary>
		/// Open a file in the project selected in the tree. 
		/// </summary>
		/// <param name="ParamFileName">The filename of the file</param>
		/// <param name="ParamFilePath">The path/filename of the file</param>
		public void OpenFile(string ParamFileName, string ParamFilePath)
		{
			ArrayList filesList = ((DirectoryFileInformation) directoryFileInfo[currentDirectoryIndex]).files;
			FileInformation fileInfo = new FileInformation(ParamFileName, ParamFilePath);
			fileInfo.editWindow = new frmEditSource(ParamFilePath, IDECommon.OPEN);
			filesList.Add(fileInfo);
			frmMainMDI.Instance.CurrentProjectObj.flChanged = true;
			// Unlike AddNewFile, this renumbers window indexes after adding.
			AdjustDocIds();
		}

		/// <summary>
		/// Open or add file in Source Directory
		/// </summary>
		/// <param name="ParamFileName">The filename of the file</param>
		/// <param name="ParamFilePath">The path/filename of the file</param>
		public void AddSourceFile(string ParamFileName, string ParamFilePath)
		{
			DirectoryFileInformation dirInfo;
		
			for (short i = 0; i < DirectoryCount; i++)
			{
				// Adds to every folder named exactly "Source Files"; if none exists the file is
				// silently dropped.
				if (this.GetDirectoryName(i) == IDECommon.DirectorySource)
				{
					dirInfo = ((DirectoryFileInformation) directoryFileInfo[i]);
					ArrayList filesList = dirInfo.files;
					FileInformation fileInfo = new FileInformation(ParamFileName, ParamFilePath);
					fileInfo.editWindow = new frmEditSource(ParamFilePath, IDECommon.OPEN);
					filesList.Add(fileInfo);			
				}
			}
		}

		public void SaveFile()
		{
			// Throws if no child is open or the active child is not a frmEditSource.
			frmEditSource activeDocument = (frmEditSource) frmMainMDI.instance.ActiveMdiChild;
            
			activeDocument.SaveFile();
		}

		public void SaveAsFile(string ParamFileName, string ParamFilePath)
		{
			frmEditSource savedDocument = (frmEditSource) frmMainMDI.instance.ActiveMdiChild;
			savedDocument.SaveAsFile(ParamFilePath);
			
			savedDocument.Text = ParamFilePath;
			// The window's tree indexes locate the entry to replace, so they must still be
			// current; AdjustDocIds keeps them in step after removals.
			DirectoryFileInformation dirInfo = (DirectoryFileInformation)directoryFileInfo[savedDocument.treeDirIndex];
			ArrayList filesList = dirInfo.files;
			FileInformation fileInfo = new FileInformation(ParamFileName, ParamFilePath);
			fileInfo.editWindow = savedDocument;
			filesList[savedDocument.treeFileIndex] = fileInfo;
		}

		public void CloseFile()
		{
			if (frmMainMDI.instance.MdiChildren.Length != 0)
			{
				// Closes only the active child; the stored editWindow reference stays and is
				// detected later through IsDisposed.
				frmMainMDI.instance.ActiveMdiChild.Close();
			}
		}

		/// <summary>
		/// Closes all files in the project
		/// </summary>
		public void CloseAllProjectFiles()
		{
			DirectoryFileInformation directoryInfo;
			FileInformation fileInfo;
			
			for (short directoryIndex = 0; directoryIndex < DirectoryCount; directoryIndex++)
			{
				directoryInfo = (DirectoryFileInformation) directoryFileInfo[directoryIndex];
				
				for (short fileIndex = 0; fileIndex < FileCount(directoryIndex); fileIndex++)
				{
					fileInfo = (FileInformation) directoryInfo.files[fileIndex];
					// Closing a window that is already disposed is not guarded here, unlike
					// SaveAllFiles.
					if(fileInfo.editWindow!= null)
					{
						fileInfo.editWindow.Close();
					}
				}
			}
		}


		public bool  CheckForDuplicateFile(string paramFilePath)
		{
			DirectoryFileInformation directoryInfo;
			FileInformation fileInfo;
			
			for (short directoryIndex = 0; directoryIndex < DirectoryCount; directoryIndex++)
			{
				directoryInfo = (DirectoryFileInformation) directoryFileInfo[directoryIndex];
				
				for (short fileIndex = 0; fileIndex < FileCount(directoryIndex); fileIndex++)
				{
					fileInfo = (FileInformation) directoryInfo.files[fileIndex];
					// Exact comparison after trimming only; paths differing in case count as
					// different.
					if(fileInfo.filePath.Trim()==paramFilePath.Trim())
					{
						return true;//if found
					}
				}          
			}

			return false;//if not found
		}


		public void RemoveFile()
		{
			//removes file from the workspace 
			//and/or closes edit window

			ArrayList filesList = ((DirectoryFileInformation)directoryFileInfo[currentDirectoryIndex]).files;
			// currentFileIndex must be valid for the selected folder or this throws before
			// anything is closed.
			FileInformation fileInfo = (FileInformation) filesList[currentFileIndex];
			
            //close window
			if (fileInfo.editWindow != null)
			{
				fileInfo.editWindow.Close();
			}
			
			//remove file from the filemanger list
			filesList.RemoveAt(currentFileIndex);
			// Removing shifts later entries down by one, so open windows must get their new
			// positions or SaveAsFile would overwrite the wrong entry.
			AdjustDocIds();
			frmMainMDI.Instance.CurrentProjectObj.flChanged = true;
		}

		public void AdjustDocIds()
		{
			// Any exception stops renumbering silently; entries after the failing one keep old
			// indexes.
			try 
			{
				DirectoryFileInformation directoryInfo;
				FileInformation fileInfo;
			
				for (short directoryIndex = 0; directoryIndex < DirectoryCount; directoryIndex++)
				{
					directoryInfo = (DirectoryFileInformation) directoryFileInfo[directoryIndex];
				
					for (short fileIndex = 0; fileIndex < FileCount(directoryIndex); fileIndex++)
					{
						fileInfo = (FileInformation) directoryInfo.files[fileIndex];
						
						if (fileInfo.editWindow != null && !fileInfo.editWindow.IsDisposed)
						{
							// Only the file index is refreshed; treeDirIndex is left as set on
							// open.
							fileInfo.editWindow.treeFileIndex = fileIndex;
						}
					}
				}
			}
			catch
			{ 
			}
		}



		public void SaveAllFiles()
		{
			DirectoryFileInformation directoryInfo;
			FileInformation fileInfo;
			
			for (short directoryIndex = 0; directoryIndex < DirectoryCount; directoryIndex++)
			{
				directoryInfo = (DirectoryFileInformation) directoryFileInfo[directoryIndex];
				
				for (short fileIndex = 0; fileIndex < FileCount(directoryIndex); fileIndex++)
				{
					fileInfo = (FileInformation) directoryInfo.files[fileIndex];
					
					// Skips entries never opened and windows already closed.
					if (fileInfo.editWindow != null && !fileInfo.editWindow.IsDisposed)
					{
						fileInfo.editWindow.SaveFile();
					}
				}
			}
		}


		public ArrayList GetSourceList()
		{
			ArrayList	docList = null;

			// If more than one folder is named "Source Files", the last one wins; null when none
			// exists. The returned list is the live one, not a copy.
			for(short i=0; i<DirectoryCount; i++)
			{
				if(this.GetDirectoryName(i) == IDECommon.DirectorySource)
				{
					docList = ((DirectoryFileInformation) directoryFileInfo[i]).files;
				}
			}

			return docList;
		}
	}
}
