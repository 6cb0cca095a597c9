using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Runtime.InteropServices;
using Microsoft.Win32;

//	ALL COMMON DECLARATIONS USED IN THE IDE
////////////////////////////////////////////////////////////
namespace NormeMex
{
	/// <summary>
	/// Shared constants, enums and path, XML and registry helpers for the IDE; one shared instance
	/// is reached through Common.
	/// </summary>
	public class IDECommon
	{
		//********************************************
		//		CONSTANTS
		//********************************************

		//msg box caption constant
		public const string MessageCaption		= "Mini IDE";

		//About message constant
		public const string AboutMessage		= "Product" + "\t:  MiniIDE" + "\nVersion" 
												  + "\t:  1.0.2" + "\nCompany" + "\t:  Pelrebex Technologies";

		//Directory Constants
		public const string TargetDirectory		= "Target";
		public const string CompilerDirectory	= "Compiler";
		/// <summary>
		/// Matches the three directory names that follow.
		/// </summary>
		public const short DirectoryCount		= 3;
		public const string DirectoryHeader		= "Header Files";
		public const string DirectorySource 	= "Source Files";
		public const string DirectoryResource	= "Resource Files";

		//Xml Element Attribute Constants
		public const string ProjDir 			= "ProjDir";
		public const string ProgDir   			= "ProgramFiles";
		public const string CompInstalPath		= "CompInstalPath";
		public const string TargetType			= "TargetType";
	
		//Compiler Setting Element Name Constants.(referred as Grouptype in the xml files)
		public const string LoopElement 		= "Loop";
		public const string MakeDefElement 		= "MakeDef";
		public const string PrintElement 		= "Print";
		public const string MakeFile			= "makefile";
		

		//Target Setting Element Name Constants.(referred as Grouptype in the xml files)
		public const string SourceFiles			= "SourceFiles";
		public const string SrcFileNames	 	= "SrcFileNames";
		
		//Splitter property
		public const string Vertical			= "Vertical";
		public const string Horizontal  		= "Horizontal";

		//Node Constants
		public const string XmlCompilerFileRootNode = "Compilerdef";
		public const string XmlTargetRootNode	= "Target";
		public const string XmlGroupNode		= "Group";
		
		//Extensions
		public const string CompilerFileExtension	= ".xml"; 
		/// <summary>
		/// Compiler and target files share the .xml extension, so the extension alone does not tell
		/// them apart.
		/// </summary>
		public const string TargetFileExtension		= ".xml";
		public const string ProjectFileExtension 	= ".dpr";

		//Variable Constants
		public const string VariablesElement	= "Variables";
		public const string NameAttribute 		= "Name";
		public const string TextAttribute		= "Text";
		public const string DefaultAttribute	= "Default";
		
		//Option constants
		public const string OptionsElement		= "Options";
		public const string OptionElement		= "Option";
		public const string RangeAttribute		= "Range";
		public const string ValueAttribute		= "Value";
		public const string ContentAttribute	= "Content";
		public const string OptTagAttribute		= "OptTag";
		public const string ListSepAttribute	= "ListSep";
		public const string MinAttribute		= "Min";
		public const string MaxAttribute		= "Max";
		public const string FormatAttribute		= "Format";
		public const string FormatStrAttribute	= "FormatStr";
		public const string MesgSeperator		= "Seperator";
		
		//Constants in this IDE
		public const string MakeExe = "make.exe";
		public const string MiniMonPrjFileExt = ".mmprj";
	      	
		//DebugProject info
		public const string DebugPrjFile = "_DEBUGPRJ.dbg";

		//Debug Constants
		public const string DebugInfo	 = "DebugInfo";

		//DebugPrj constants
		public const string debugPrjFileRootNode	= "DebugInfo";//This is the content that the _DEBUGPRJ.dbg file should have to be loaded to MiniMon
		public const string debugPrjFileDefNode		= "PrjFiledef";
		public const string CommandsNode			= "Commands";
		public const string CommandNode				= "Command";
		public const string DebugPrjRoot			= "MiniMonProject";
		public const string ModifyAttribute			= "Modify";

		public const string Yes						= "Yes";
		public const string No						= "No";

		//Variables used in the Debug Session
		public const string ProjectName				= "ProjectName";
		public const string DebugPrjDir				= "DebugPrjDir";
		public const string MakeMesgFormat			= "MsgFormat";

		//Help files related constants.
		public const string HelpFile				= "HelpFile";
		public const string HelpFiles				= "HelpFiles";
		public const string Install					= "Install";

		public const string StartUpElement			= "StartUpCode";

		//to check whether a particular target has any debugsupport or not
		public const string DebugSupport			= "Supported";

		//The attributes of the Browse node 
		public const string UrlAttribute			= "Url";
		public const string RegPathAttribute		= "RegPath";
		public const string PathAttribute			= "Path";

		public const string VarValueSeperator		= "~";
			
		public const string DotNetHexFormat			= "{X}";
		//***************************************************
		//Enumerators used in this program
		//***************************************************
		//IDENodetype enum.This were created so that we can find what kind of node is currently selected
		//within the treeview of the IDE
		public enum NodeTypes
		{
			WorkSpaceNode,
			ProjectNode,
			DirectoryNode,
			FileNode
		}

		public enum Settings
		{
			CompilerSetting,
			TargetSetting
		}

		public enum FileModifiedCons
		{
			Yes,
			YesToAll,
			No,
			NoToAll
		}

		public enum FileGeneration
		{
			MakeFileGeneration 	   ,
			DebugProjectFileGeneration
		}
		
		/// <summary>
		/// Matches the workspace node, which the tree keeps at Nodes[0].
		/// </summary>
		public const byte TreeRootNode		= 0;

		public const byte NEW			= 0;
		public const byte OPEN			= 1;
		public const byte CLOSE			= 2;
		public const byte OK			= 3;
		public const byte CANCEL		= 4;

		//Provides API to get access to the shared instance of this class.
		private static IDECommon common = new IDECommon();
		public static IDECommon Common
		{
			get
			{
				return common;
			}
		}

		public IDECommon()
		{
		}
		
		[DllImport("kernel32.dll", EntryPoint="GetShortPathName")]
		private static extern uint GetShortPathName(string lpszLongPath, [Out] StringBuilder lpszShortPath, uint cchBuffer);
		
		[DllImport("kernel32.dll", EntryPoint="GetLongPathName")]
		private static extern uint GetLongPathName(string lpszLongPath, [Out] StringBuilder lpszShortPath, uint cchBuffer);

		
		//Methods ---------------------------------------------------------------------
		
		//to get filename(without path), filename(with path)
		//The filename returned with extension(request explicitely) with full path
		public void GetFileNameAndPath(string ParamFileNameAndPath , out string ParamFileName, bool paramWithExt )
		{
			char[] delimitArray = {'\\', Path.DirectorySeparatorChar};
			ParamFileName = "";
			//store the latest token found in a string type
			foreach(string s in ParamFileNameAndPath.Split(delimitArray))
			{
				ParamFileName = s;
			}
			if(!paramWithExt)
			{
				ParamFileName = Path.GetFileNameWithoutExtension(ParamFileName);
			}
		}

		/// <summary>
		/// Splits on backslashes and the system separator and joins every token but the last, each
		/// followed by the system separator: "/a/b.c" gives "/a/". A name with no separator gives an
		/// empty string.
		/// </summary>
		public string getFilePath(string ParamFileNameAndPath)
		{
			int ii,jj;
			string tDirectory="";
			char[] delimitArray = {'\\', Path.DirectorySeparatorChar};
			ii=jj=0;
			foreach(string n in ParamFileNameAndPath.Split(delimitArray))//count the total no of tokens
			{
				ii++;
			}
			foreach(string k in ParamFileNameAndPath.Split(delimitArray))
			{
				jj ++;
				if(jj < ii)//Extract the path excludung the file name to which it is referring to
				{
					tDirectory = tDirectory + k + Path.DirectorySeparatorChar;
				}
			}
			return tDirectory;
		}

		public string ActPrCompilerName
		{
			get
			{
				// Reads the active project's compiler, while CurPrTargetName reads the current
				// project's target; the two can differ.
				return IDEWorkSpace.SingleInstance.ProjectInstance(IDEWorkSpace.SingleInstance.ActiveProjectIndex).CompilerName;
			}
		}

		public string CurPrTargetName
		{
			get
			{
				return IDEWorkSpace.SingleInstance.ProjectInstance(IDEWorkSpace.SingleInstance.CurrentProjectIndex).TargetName;
			}
		}
		public IDEProject ActiveProject
		{
			get
			{
				return IDEWorkSpace.SingleInstance.ProjectInstance(IDEWorkSpace.SingleInstance.ActiveProjectIndex);
			}
		}

		//Checks whether a particular attribute exists is the specifed node(paramNode) or not
		public bool AttributeExists(XmlNode ParamNode, string ParamAttribute)
		{
			// Compares names exactly, so case matters. XmlNode.Attributes is null for non-element
			// nodes, so ParamNode must be an element.
			for(int i = 0; i < ParamNode.Attributes.Count; i ++)
			{
				if(ParamNode.Attributes[i].Name == ParamAttribute)
				{
					return true;
				}
			}
			return false;
		}
	
		//To Get a path in the old[8.3] DOS filaname form.
		public string ToShortPathName(string longName)
		{
			// The buffer holds 256 characters, including the terminator, and the API's return
			// value is not checked.
			StringBuilder shortNameBuffer = new StringBuilder(256);
			uint bufferSize = (uint)shortNameBuffer.Capacity;

			GetShortPathName( longName, shortNameBuffer , bufferSize);
			return shortNameBuffer.ToString();
		}

		//To Get the long path with filename.
		public string ToLongPathName(string longName)
		{
			StringBuilder shortNameBuffer = new StringBuilder(256);
			uint bufferSize = (uint)shortNameBuffer.Capacity;

			GetLongPathName( longName , shortNameBuffer , bufferSize);

			return shortNameBuffer.ToString();
		}

		//Gets the Value for key from the String.
		public string GetValFromRegistry(string paraKey)
		{
			RegistryKey keySearch;
			RegistryKey currentKey =  Registry.LocalMachine;
			// The key is looked up under HKEY_LOCAL_MACHINE; a missing key gives an empty string.
			keySearch =  currentKey.OpenSubKey(paraKey.ToUpper().Replace(@"\",@"\\"));
			string KeyName = "InstallDir" ;

			if(keySearch == null)
			{
				return string.Empty;
			}

			try
			{
				// A missing InstallDir value makes GetValue return null, so the result is null
				// rather than empty. A non-string value fails the cast and is logged, and the
				// result is empty.
				return (string) keySearch.GetValue(KeyName.ToUpper());
			}
			catch (Exception ex)
			{
				frmMainMDI.instance.compilerLog.LogMessage(ex.Message , true);
				return string.Empty;
			}
			finally
			{
				keySearch.Close();
			}
		}

		public string AppPath()
		{
			return System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location).Replace("file:\\", "");
		}

		public bool calledFromOtherAppliation = false;

		public IDECommon.FileGeneration fileGeneration =  FileGeneration.MakeFileGeneration;
		
	}//End of Class
}//End of NameSpace
