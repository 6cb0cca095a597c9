using System;
using System.IO;
using System.Collections;

namespace NormeMex
{

	/// <summary>
	/// A abstract scipt def class
	/// It is later used by ScriptMaker, which at first reads 
	/// all instances of IDEScriptDefCmd and interprets them through
	/// proc variable 
	/// </summary>
	public abstract class IDEScriptDefCmd
	{
		public abstract void proc(StreamWriter paraStreamFile);

		public IDEScriptDefCmd()
		{
		}
	}


	/// <summary>
	/// For Loop in the scriptfile
	/// </summary>
	public class IDELoopCmd : IDEScriptDefCmd
	{
		// for IDEScriptGenerator to interpret this circulation object
		public ArrayList arrayScriptDefCmd;
		
		// IDEVar in the variable pool 
		private String on;

		// local(temporary) variable name for each loop removed after each loop 
		private String index;

		// constructor 
		public IDELoopCmd(string paraOn, string paraIndex)
		{
			// on picks which list the loop walks; only "SourceFiles" is known, any other value
			// runs the body zero times.
			on = paraOn;
			index = paraIndex;
			this.arrayScriptDefCmd = new ArrayList();
		}
    
		//implement abstract method 
		public override void proc(StreamWriter paraStreamFile)
		{
			//get local variable hashtable
			Hashtable VarMap = IDECommon.Common.ActiveProject.VarMap;

			IDEFileManager fileManager = IDECommon.Common.ActiveProject.fileManager;

			// sub item(item name) list in the loop
			ArrayList itemStrList = new ArrayList();

			switch(on)//item(element) variable hashtable key., it similar to eval function in javascript 
			{
				//depending on key 
				case "SourceFiles":
					for(short i=0; i<fileManager.DirectoryCount; i++)
					{
						if(fileManager.GetDirectoryName(i) == IDECommon.DirectorySource)
						{
							//add only the filename
							for(short j=0; j<fileManager.FileCount(i); j++)
							{
								// Loop items are bare file names, not full paths.
								itemStrList.Add(fileManager.GetFileName(i,j));
							}
						}
					}
					break;
			} 
        
			//execute all IDEScriptDefCmds in the loop
			foreach(string itemStr in itemStrList)
			{
				// add local variable into workspaces variable hashtable
				VarMap.Add(index, new IDEVar(index, itemStr));
				
				// execute IDEScriptDefCmds
				foreach(IDEScriptDefCmd cmd in arrayScriptDefCmd)
				{
					// Body commands see the loop variable through VarMap during this pass only.
					cmd.proc(paraStreamFile);
				}
				
				//remove local variable from workspaces variable hashtable
				VarMap.Remove(index);
			}	
		}
	}


	/// <summary>
	/// Print command include replacing "%...%" string contained by the valiable 
	/// hashtable for printing 
	/// </summary>
	public class IDEPrintCmd : IDEScriptDefCmd
	{
		private string strValue;

		public IDEPrintCmd(String paramStrvalue)
		{
			strValue = paramStrvalue;
		}
		
		// for IDEScriptMaker interpret this object
		public override void proc(StreamWriter paraStreamFile)
		{
			
			//retrieve hashtable for use
			Hashtable VarMap = IDECommon.Common.ActiveProject.VarMap;
			
			// retrieve FilManager for use
			IDEFileManager fileManager = IDECommon.Common.ActiveProject.fileManager;
			
			// key list from the variable hashtable, this is for 
			// the convenience when it come to necessary item value replacing. 
			ICollection	keys = VarMap.Keys;
			
			//make the origin being printed string for replacing every time without effecting the origin string.
			string outputString = strValue;

			//check in variable in print phase's template, there will be at least one 
			foreach (string keyStr in keys)
			{
				//check in drinite template
				if(strValue.IndexOf(keyStr) != -1)				{
					

					//container of file name list
					string fileRefList = String.Empty,fileList =String.Empty;
			
					//add "%.."% to replace the file list
					outputString = outputString.Replace("%" + keyStr.ToString() + "%", ((IDEVar)VarMap[keyStr]).Tostring());

					//replace directive variable contained in print(output) statement 
					switch(keyStr)
					{
					case "SourceFiles":
                       
						//modify soruce file list here
						for(short i=0; i<fileManager.DirectoryCount; i++)
						{
							//check source file directory 
							if(fileManager.GetDirectoryName(i) == IDECommon.DirectorySource)
							{
								// check files in the source file directory
								for(short j=0; j<fileManager.FileCount(i); j++)
								{
									//add file path into the file list
									fileRefList = " \"" + fileManager.GetFilePath(i,j) + "\"";
                               
									if (fileManager.GetFilePath(i,j).IndexOf(@"\#")>0)
									{
										// An existing backslash before # is doubled before #
										// itself is escaped, and IndexOf > 0 skips a mark at
										// position 0.
										fileRefList = fileRefList.Replace(@"\#",@"\\#");                                  
									}

									if (fileManager.GetFilePath(i,j).IndexOf("#")>0)
									{
										fileRefList = fileRefList.Replace("#",@"\#");
									}

									// The bare name is then replaced by the built list, so
									// "%SourceFiles%" text already substituted is not touched
									// again.
									fileList = fileList + fileRefList;
								}					
							}
						}
						// modify output string to get filled file list
						outputString = outputString.Replace(keyStr, fileList);	
						break;

						// for replacing filenames
						case "SrcFileNames":
                            
							for(short i=0; i<fileManager.DirectoryCount; i++)
							{
								if(fileManager.GetDirectoryName(i) == IDECommon.DirectorySource)
								{
									// add only the filename
									for(short j=0; j<fileManager.FileCount(i); j++)
									{
										// File names only, each led by a space, e.g. " a.c b.c".
										fileList = fileList + " " + Path.GetFileName(fileManager.GetFilePath(i,j));
									}
								}
							}
							
							outputString = outputString.Replace(keyStr,fileList);
							break;
					}
				}
			}

			// write into the file stream 
			paraStreamFile.WriteLine(outputString);
		}
	}
}
