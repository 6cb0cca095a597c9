/*
 * Holds one project of the IDE: its file tree, chosen compiler and target, and a map of named
 * variables, and drives builds and debugging from them. Each constructor fills the variable map
 * from the compiler and target definition files, fixed defaults and, when present, the saved
 * project XML; LoadConfigProperties then reads the compiler definition for the makefile template,
 * message format, help links and debug commands. Build and Rebuild regenerate the makefile when
 * needed and run make through the command shell with all output sent to a log file. A one-second
 * timer tails that file into the compiler log until the process exits. The process, file and
 * reader fields hold the state of a single run and are shared with debugger command runs. Debug
 * writes the debugger project file and loads the debugger form by reflection, hiding the main
 * window until the form raises its stop event.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;

namespace NormeMex
{
    public class IDEProject
    {

        /// <summary>
        /// Element and attribute names of the project file; SaveProject writes them and
        /// LoadOtherProjectDetails and ReadVarMapItems match against them, so renaming one stops
        /// existing project files from matching.
        /// </summary>
        public const string ProjectElement    ="Project";
            public const string  DirectoryElement   ="Directory" ;
            public const string  FileElement        ="File" ;
                /// <summary>
                /// Attribute of each File element holding its path, stored relative to the project
                /// directory when the file lies inside it.
                /// </summary>
                public const string  PathAttribute = "Path";
            public const string  CompilerElement    ="Compiler";
            public const string  TargetElement      ="Target";
            /// <summary>
            /// Each Var element carries a Name attribute and then a Value attribute; both readers
            /// take them by position, so that order matters.
            /// </summary>
            public const string  VarElement         ="Var";                   

        private string projectName;
        private string projectPath;
        private string compilerName;
        private string targetName;
        /// <summary>
        /// Variables by name, each an IDEVar; the map supplies %Name% substitutions for the startup
        /// path, help URLs and the debugger project file, and is saved as Var elements. Entries are
        /// added with Hashtable.Add, which throws if the key is already present.
        /// </summary>
        private Hashtable varMap;
        /// <summary>
        /// Set only by the constructor that opens a saved project, true when its active flag reads
        /// Yes in any letter case.
        /// </summary>
        public bool bActiveProj = false;
        /// <summary>
        /// Separator between fields of a compiler message; replaced by the MsgFormat element's
        /// Seperator attribute when that attribute is present.
        /// </summary>
        public string mesgSeperator = ":";

        frmConfigDlg projectSettings;
        /// <summary>
        /// HelpFile entries in the order of the compiler definition's HelpFiles children; ShowHelp
        /// indexes this list from 1.
        /// </summary>
        ArrayList HelpFiles=new ArrayList();

        string makeMesgFormat;
        /// <summary>
        /// Largest digit found in makeMesgFormat, recomputed each time LoadConfigProperties runs.
        /// </summary>
        public int maxMesgItems;
        /// <summary>
        /// Outer XML of the compiler's MakeDef element, the template that IDEScriptDef turns into
        /// the project makefile.
        /// </summary>
        string makeFileFormat ;
        /// <summary>
        /// Outer XML of the PrjFiledef element from the compiler's debug definition file; stays
        /// null when that file is absent.
        /// </summary>
        string debugPrjFileFormat;
        string regPathCompilerInstall;
        const string CompInstPath = "CompilerInstPath";
        /// <summary>
        /// Startup file path from a StartUpCode element with %Name% variables already substituted;
        /// null when neither definition file supplies one.
        /// </summary>
        string startUpCodePath;
        /// <summary>
        /// Debug command templates keyed by command name, created only when the compiler's debug
        /// definition file exists and null otherwise.
        /// </summary>
        Hashtable DebugCmds;

        public IDEFileManager fileManager;

        /// <summary>
        /// Creates a new project for a compiler and target. The order of loads matters: the
        /// compiler and target variables and the fixed defaults must be in the map before
        /// LoadConfigProperties substitutes them into the startup path and help URLs, and only
        /// after that is the startup file known, so the copy offer comes last.
        /// </summary>
        public  IDEProject(string ParamProjectName, string ParamProjectPath, string ParamCompilerName, string ParamtargetName)
        {
            projectName = ParamProjectName;
            projectPath = ParamProjectPath;
            compilerName = ParamCompilerName;
            targetName = ParamtargetName;
            // Passes NoDefault where the other two constructors pass DefaultDir.
            fileManager = new IDEFileManager((short) IDEFileManager.DefaultDirectories.NoDefault);
            varMap = new Hashtable();
            InitializeTimer();
            LoadDefaultSettings(IDECommon.Settings.CompilerSetting);
            LoadDefaultSettings(IDECommon.Settings.TargetSetting);
            LoadDefaultVarMapItems();
            LoadConfigProperties();

            // A configured startup file that cannot be found only produces a warning; the project
            // is still created.
            if (startUpCodePath != null)
            {
                if (File.Exists(startUpCodePath) == true)
                {
                    LoadStartUpFile();
                }
                else
                    MessageBox.Show("Start Up file " + startUpCodePath + " not found ", "Mini IDE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Opens a saved project at projectPath. LoadOtherProjectDetails restores files, compiler,
        /// target and variable values before the fixed defaults are added, so saved Var entries for
        /// ProjDir, ProjectName and the other defaults find no key and are ignored, and those
        /// values are recomputed; CompInstalPath is likewise added afterwards by
        /// LoadConfigProperties.
        /// </summary>
        public IDEProject(string ParamProjectName, string ParamProjectPath, string ParamprojActive)
        {
            projectName = ParamProjectName;
            projectPath = ParamProjectPath;

            // Compared in upper case, so yes, YES and Yes all mark the project active; any other
            // text, including an empty string, leaves it inactive.
            if (ParamprojActive.ToUpper() == "Yes".ToUpper())
                bActiveProj = true;
            else
                bActiveProj = false;

            fileManager = new IDEFileManager((short) IDEFileManager.DefaultDirectories.DefaultDir);
            varMap = new Hashtable();
            InitializeTimer();
            LoadOtherProjectDetails();
            LoadDefaultVarMapItems();
            LoadConfigProperties();
        }

        /// <summary>
        /// Creates a project from a list of file names relative to the project directory, sorts
        /// them into three directories and writes the project file at once through SaveProject.
        /// When a project file already exists at projectPath, its saved non-default variable values
        /// replace the defaults before the file is rewritten.
        /// </summary>
        public IDEProject(string paramProjectName, string ParamProjectPath, string paramCompiler, string paramDevice, ArrayList paramFilesList)
        {
            projectName = paramProjectName;
            projectPath = ParamProjectPath;
            targetName = paramDevice;
            compilerName = paramCompiler;

            
            fileManager = new IDEFileManager((short) IDEFileManager.DefaultDirectories.DefaultDir);
            varMap = new Hashtable();
            InitializeTimer();

            string temp = null;
            string fileExt = "";
            ArrayList srcFiles = new ArrayList();
            ArrayList hdrFiles = new ArrayList();
            ArrayList resFiles = new ArrayList();

            for (int index = 0; index < paramFilesList.Count; index++)
            {
                temp = (string) paramFilesList[index];
                // Path.GetExtension returns an empty string for a name without an extension;
                // upper-casing makes the test case-insensitive, so main.c gives .C and goes to
                // Source Files.
                fileExt = Path.GetExtension(temp);

                if (fileExt != null && fileExt != "")
                    fileExt = fileExt.ToUpper().Trim();

                // Only .C and .S names become sources and .H names headers; any other extension is
                // dropped, and resFiles is never filled, so Resource Files is saved empty.
                if ((fileExt == ".C") || (fileExt == ".S"))
                {
                    IDEFileManager.FileInformation sourceFile;
                    // The full path is the project file's directory prefix followed by the name
                    // exactly as given in the list.
                    sourceFile = new IDEFileManager.FileInformation(temp, IDECommon.Common.getFilePath(projectPath) + temp);
                    srcFiles.Add(sourceFile);
                }
                else if (fileExt == ".H")
                {
                    IDEFileManager.FileInformation hdrFile;
                    hdrFile = new IDEFileManager.FileInformation(temp, IDECommon.Common.getFilePath(projectPath) + temp);
                    hdrFiles.Add(hdrFile);
                }
            }

            fileManager.AddDirectoryandFiles("Source Files" , srcFiles);
            fileManager.AddDirectoryandFiles("Header Files" ,hdrFiles);
            fileManager.AddDirectoryandFiles("Resource Files" ,resFiles);
            LoadDefaultSettings(IDECommon.Settings.CompilerSetting);
            LoadDefaultSettings(IDECommon.Settings.TargetSetting);
            LoadDefaultVarMapItems();
            // ReadVarMapItems only updates keys already in the map, so it has to follow
            // LoadDefaultSettings and LoadDefaultVarMapItems.
            if(File.Exists(projectPath))
                ReadVarMapItems();
            LoadConfigProperties();
            SaveProject();
        }

        /// <summary>
        /// Copies saved Var values from the project file onto variables already loaded. Defaults
        /// such as ProjDir are skipped so they keep the values just computed, and names that the
        /// current compiler or target does not define are dropped.
        /// </summary>
        private void ReadVarMapItems()
        {
            string key = null;
            string value = null;
            XmlTextReader reader = new XmlTextReader(projectPath);
            // With no resolver the reader does not fetch external resources referenced by the
            // file.
            reader.XmlResolver = null;
            while (reader.Read())
            {
                // MoveToContent skips whitespace, comments and the declaration, so Name and
                // NodeType below refer to a content node.
                reader.MoveToContent();

                if (reader.Name == VarElement && reader.NodeType != XmlNodeType.EndElement)
                {
                    // Attributes are taken by position: the first is the variable name and the
                    // second its value, the order SaveProject writes them.
                    reader.MoveToNextAttribute();
                    key = reader.Value;

                    reader.MoveToNextAttribute();
                    value = reader.Value;

                    if (!IsDefaultVar(key) && varMap.ContainsKey(key))
                        ((IDEVar) varMap[key]).varValue = value;
                }
            }
            reader.Close();
        }

         /// <summary>
         /// Adds the fixed variables every project has. Hashtable.Add throws on a key already
         /// present, so a compiler or target variable using one of these names makes this method
         /// throw, as would a second call on the same map.
         /// </summary>
         private void LoadDefaultVarMapItems()
        {
            // ProjDir is the directory prefix of the project file; ProjectDirectory and every path
            // built from the project directory read it from here.
            varMap.Add("ProjDir", new IDEVar("ProjDir", IDECommon.Common.getFilePath(projectPath)));
            varMap.Add("ProgramFiles", new IDEVar("ProgramFiles", Environment.GetEnvironmentVariable ("ProgramFiles")));
            varMap.Add("TargetType", new IDEVar("TargetType", targetName));
            varMap.Add("SourceFiles", new IDEVar("SourceFiles", "SourceFiles"));
            VarMap.Add("SrcFileNames", new IDEVar("SrcFileNames", "SrcFileNames"));
            // The extension is dropped, so a project named demo.prj gives the value demo.
            varMap.Add("ProjectName", new IDEVar("ProjectName", Path.GetFileNameWithoutExtension(projectName)));
        }

        /// <summary>
        /// Must name the same keys LoadDefaultVarMapItems adds; any default left out here would
        /// have its computed value overwritten by a saved one in ReadVarMapItems.
        /// </summary>
        private bool IsDefaultVar(string varKey)
        {
            if (varKey == "ProjDir" ||
                varKey == "ProgramFiles" ||
                varKey == "TargetType" ||
                varKey == "SrcFileNames" ||
                varKey == "SourceFiles" ||
                varKey == "ProjectName")
                return true;

            return false;
        }

        /// <summary>
        /// Offers to copy the startup file into the project directory and add it as a source file.
        /// Declining either question leaves the project unchanged; when the file is already there
        /// and the user agrees to overwrite, File.Copy replaces it. A copy failure is reported and
        /// the file is not added, because the add follows the copy inside the same try block.
        /// </summary>
        private void LoadStartUpFile()
        {
            bool status = true;
            if (MessageBox.Show("Copy Startup file to the project directory? ", "Mini IDE", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                if (File.Exists(ProjectDirectory + Path.GetFileName(startUpCodePath)) == true)
                {
                    if (MessageBox.Show("Startup file already exists, overwrite?", "Mini IDE", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        status = false;
                }

                if (status == true)
                {
                    try
                    {
                        File.Copy(startUpCodePath, ProjectDirectory + Path.GetFileName(startUpCodePath),true);
                        fileManager.AddSourceFile(Path.GetFileName(startUpCodePath),ProjectDirectory + Path.GetFileName(startUpCodePath));
                    }
                    catch (Exception exception)
                    {
                        MessageBox.Show("Unable to copy the startup file,  " + exception.Message, "Mini IDE");
                    }
                }
            }
        }
        
        /// <summary>
        /// Replaces each %Name% in the text with that variable's value. The bare IndexOf test only
        /// skips names that cannot occur; the replacement itself needs the percent signs, so a name
        /// without them is left alone. For example, with ProjDir set to D:\p\, %ProjDir%start.s
        /// becomes D:\p\start.s.
        /// </summary>
        private string ReplaceKeys(string paraString)
        {
            ICollection keyColl = VarMap.Keys;
            foreach (string key in keyColl)
            {
                if (paraString.IndexOf(key) != -1)
                {
                    paraString = paraString.Replace("%" + key + "%", ((IDEVar)varMap[key]).varValue);
                }
            }
            return paraString;
        }


        /// <summary>
        /// A Windows Forms timer, so Tick runs on the UI thread and the handler can write to the
        /// log and toolbar directly.
        /// </summary>
        Timer timerClock = new Timer();
        private void InitializeTimer()
        {
            // One tick per second, so build output reaches the compiler log at most about a second
            // after it is written.
            timerClock.Interval = 1000;
        }

        public string ProjectName { get{return projectName;} }
        public string ProjectPath { get { return projectPath; } }
        public string CompilerName { get { return compilerName; } }
        public string TargetName { get { return targetName; } }
        public string MakeMesgFormat { get { return makeMesgFormat; } }
        /// <summary>
        /// Reads ProjDir from the variable map, so it is usable only after LoadDefaultVarMapItems
        /// has run.
        /// </summary>
        public string ProjectDirectory{ get{ return ((IDEVar) varMap["ProjDir"]).varValue;}}
        public Hashtable VarMap { get { return varMap; } }

        /// <summary>
        /// Writes the whole project to projectPath, replacing any existing file. The element order
        /// is what the readers expect: each Directory with its Name child first and then its File
        /// elements, then Compiler, then Target, then one Var per variable. Compiler must precede
        /// Target, because reading Target loads settings for the compiler already read.
        /// </summary>
        public void SaveProject()
        {
            string value = string.Empty, tempPath = string.Empty;
            // A null encoding makes XmlTextWriter write UTF-8.
            XmlTextWriter textWriter = new XmlTextWriter(ProjectPath, null);
            textWriter.Formatting = Formatting.Indented;

            textWriter.WriteStartDocument();
            textWriter.WriteStartElement(ProjectElement);

            short dirIndx, fileIndx;
            for (dirIndx = 0; dirIndx < fileManager.DirectoryCount; dirIndx++)
            {
                textWriter.WriteStartElement(DirectoryElement);

                textWriter.WriteStartElement("Name");
                textWriter.WriteString(fileManager.GetDirectoryName(dirIndx));
                textWriter.WriteEndElement();

                for (fileIndx = 0; fileIndx < fileManager.FileCount(dirIndx); fileIndx++)
                {
                    // Strips the project directory prefix so paths inside the project are stored
                    // relative; with prefix D:\p\, D:\p\src\a.c becomes src\a.c. If the path
                    // equals the prefix, the result is empty and the full path is stored instead.
                    tempPath = fileManager.GetFilePath(dirIndx, fileIndx).Replace(IDECommon.Common.getFilePath(projectPath), "");
                    if (tempPath == string.Empty)
                        tempPath = fileManager.GetFilePath(dirIndx, fileIndx);

                    textWriter.WriteStartElement(FileElement);
                    textWriter.WriteAttributeString("Name", fileManager.GetFileName(dirIndx, fileIndx));
                    textWriter.WriteAttributeString(PathAttribute, tempPath);
                    textWriter.WriteEndElement();

                }

                textWriter.WriteEndElement();
            }

            textWriter.WriteStartElement(CompilerElement);
            textWriter.WriteString(compilerName);
            textWriter.WriteEndElement();

            textWriter.WriteStartElement(TargetElement);
            textWriter.WriteString(targetName);
            textWriter.WriteEndElement();

            ICollection  keyColl = varMap.Keys;

            // Every key writes one Var element; the inner loop finds the key on its first pass and
            // breaks, so each element gets exactly one Name and one Value attribute.
            foreach (string key in keyColl)
            {
                textWriter.WriteStartElement(VarElement);

                for (int i = 0; i < varMap.Count; i++)
                {
                    value = string.Empty;
                    if (varMap.ContainsKey(key))
                    {
                        value = ((IDEVar)varMap[key]).varValue;
                        textWriter.WriteAttributeString("Name", key);
                        // Name is written before Value because both readers take the two
                        // attributes by position.
                        textWriter.WriteAttributeString("Value", value);
                        break;
                    }
                }

                textWriter.WriteEndElement();
            }
 
            textWriter.WriteEndDocument();

            textWriter.Flush();
            textWriter.Close();
        }
        
        /// <summary>
        /// Rebuilds directories, compiler, target and variable values from the saved project file
        /// in a single forward pass.
        /// </summary>
        private void LoadOtherProjectDetails()
        {
            string directoryName;
            string fileName;
            string filePath;
            string varName;
            string varValue;

            short dirCount;
            ArrayList fileList = new ArrayList();

            dirCount = 0;

            directoryName = varName = varValue = filePath = fileName = string.Empty;

            XmlTextReader reader = new XmlTextReader(projectPath);
            reader.XmlResolver = null;
            while (reader.Read())
            {
                reader.MoveToContent();

                // A Directory start tag opens a block; its running index is set on the file
                // manager before that block's files are added.
                if (reader.Name == DirectoryElement && reader.NodeType == XmlNodeType.Element)
                {
                    fileManager.currentDirectoryIndex = dirCount++;
                    fileList = new ArrayList();

                    // Scans forward to the Name element; its text, reached by one Read plus
                    // MoveToContent, becomes the directory name. SaveProject writes Name before
                    // the File elements, so no file is skipped here.
                    while (reader.Read())
                    {
                        // read name and break from the loop
                        if (reader.Name == "Name")
                        {
                            reader.Read();
                            reader.MoveToContent();
                            directoryName = reader.Value;
                            break;
                        }
                    }


                    // Parse other element in directory element
                    while (reader.Read())
                    {
                        // Collects File elements up to the closing Directory tag, taking the first
                        // attribute as the file name and the second as the path.
                        if (reader.Name == DirectoryElement && reader.NodeType == XmlNodeType.EndElement)
                            break;

                        if (reader.Name == FileElement && reader.NodeType != XmlNodeType.EndElement)
                        {
                            reader.MoveToNextAttribute();
                            fileName = reader.Value;

                            reader.MoveToNextAttribute();
                            filePath = reader.Value;

                            // Relative paths are joined to the project directory prefix, undoing
                            // what SaveProject removed, so files inside the project follow the
                            // project file if the folder is moved.
                            if (!Path.IsPathRooted(filePath))
                                filePath = IDECommon.Common.getFilePath(projectPath) + filePath;


                            fileList.Add(new IDEFileManager.FileInformation(fileName, filePath));
                        }
                    }
                    fileManager.AddDirectoryandFiles(directoryName, fileList);
                }

                else if (reader.Name == CompilerElement && reader.NodeType != XmlNodeType.EndElement)
                {
                    reader.Read();
                    reader.MoveToContent();
                    compilerName = reader.Value;
                }
                else if (reader.Name == TargetElement && reader.NodeType != XmlNodeType.EndElement)
                {
                    // Reading Target also loads the compiler and target variables, which needs
                    // compilerName already set; the saved order Compiler then Target provides
                    // that. Var elements come later in the file, so their values land on the
                    // variables loaded here.
                    reader.Read();
                    reader.MoveToContent();
                    targetName = reader.Value;
                    LoadDefaultSettings(IDECommon.Settings.CompilerSetting);
                    LoadDefaultSettings(IDECommon.Settings.TargetSetting);
                }
                else if (reader.Name == VarElement && reader.NodeType != XmlNodeType.EndElement)
                {
                    reader.MoveToNextAttribute();
                    varName = reader.Value;
                    reader.MoveToNextAttribute();
                    varValue = reader.Value;

                    // Unknown names are ignored; at this point the fixed defaults and
                    // CompInstalPath are not yet in the map, so their saved values are skipped as
                    // well.
                    if(varMap.ContainsKey(varName))
                        ((IDEVar)varMap[varName]).varValue = varValue;
                }
            }
            reader.Close();
        }

        /// <summary>
        /// Acts only when a settings dialog was opened and is still visible, closing it and then
        /// minimizing the main window.
        /// </summary>
        public void CloseSettingsWin()
        {
            if (projectSettings != null)
            {
                if (projectSettings.Visible)
                {
                    projectSettings.Close();
                    frmMainMDI.instance.WindowState = FormWindowState.Minimized;
                }
            }
        }

        /// <summary>
        /// Opens the settings dialog modally over the main window with the current compiler and
        /// target; the project file is rewritten only when the dialog was not cancelled.
        /// </summary>
        public void ShowSettings()
        {
            projectSettings = new frmConfigDlg(compilerName, targetName);
            projectSettings.ShowDialog(frmMainMDI.instance);

            if (projectSettings.isCancelled == false)
                SaveProject();
        }

       /// <summary>
        /// To Show Settings after changing the name of the Project
        /// </summary>
        public void ShowSe()
        {
            projectSettings = new frmConfigDlg(compilerName, targetName);
            projectSettings.ShowDialog(frmMainMDI.instance);
            // Turns the compiler log back on as soon as the dialog closes, before the project is
            // saved.
            frmMainMDI.instance.compilerLog.Enabled = true;
            if (projectSettings.isCancelled == false)
                SaveProject();
        }

        /// <summary>
        /// Shows the settings dialog on the window's own thread once the caller has returned, with
        /// the compiler log disabled while it is open.
        /// </summary>
        public void ShowSettings1()
        {
            frmMainMDI.instance.compilerLog.Enabled = false;
            frmMainMDI.instance.BeginInvoke(new MethodInvoker(ShowSe));
        }


        /// <summary>
        /// Help entries are numbered from 1, so index 1 opens the first URL in HelpFiles; 0 or a
        /// number above the count throws.
        /// </summary>
        public void ShowHelp(int paraIndex)
        {
            HelpWin.ShowURL(((HelpFile)HelpFiles[paraIndex-1]).url, true);
        }

        /// <summary>
        /// Returns the largest single decimal digit in the message format. Each digit is taken
        /// alone, so 1:2:3 gives 3 and a two-digit 12 counts as 1 and 2, giving 2; a format with no
        /// digits gives 0.
        /// </summary>
        private int calMaxMesgItems()
        {
            int maxItemVal=0;
            char tempStr;
            string tempFormat=MakeMesgFormat;

            for (int index = 0; index < tempFormat.Length; index++)
            {
                tempStr = tempFormat[index];
                if (Char.IsNumber(tempStr))
                {
                    if (int.Parse(tempStr.ToString()) > maxItemVal)
                        maxItemVal = int.Parse(tempStr.ToString());
                }
               
            }
            return maxItemVal;
        }

        /// <summary>
        /// One help menu entry: the text to show and a URL whose variables were already substituted
        /// at load time.
        /// </summary>
        public struct HelpFile
        {
            public string menuName;
            public string url;
        }

        /// <summary>
        /// Reads the compiler definition file named after compilerName and the optional debug
        /// definition file beside it. The definition must contain MakeDef, MsgFormat with
        /// FormatStr, Install with RegPath, DebugInfo with Supported, and HelpFiles, because each
        /// is dereferenced without a null check.
        /// </summary>
        private void LoadConfigProperties()
        {
            XmlTextReader reader = new XmlTextReader(IDECommon.Common.AppPath() + @"\Compiler\"+ compilerName + ".xml");

            XmlDocument configDoc = new XmlDocument();
            configDoc.Load(reader);

            XmlNode tempNode;
            tempNode = configDoc.SelectSingleNode("/Compilerdef/MakeDef");
            // Kept as raw XML and only expanded into a makefile when a build needs one.
            makeFileFormat = tempNode.OuterXml;

            tempNode = configDoc.SelectSingleNode("/Compilerdef/MsgFormat");
            makeMesgFormat = tempNode.Attributes["FormatStr"].Value;

            // Seperator is optional; without it the colon default stays.
            if (IDECommon.Common.AttributeExists(tempNode, "Seperator"))
                mesgSeperator = tempNode.Attributes["Seperator"].Value;

            maxMesgItems = calMaxMesgItems();

            tempNode = configDoc.SelectSingleNode("/Compilerdef/Install");

            regPathCompilerInstall = tempNode.Attributes["RegPath"].Value;
            // The registry value named by RegPath becomes CompInstalPath; CompilerCheck later
            // replaces this entry with the per-compiler InstallDir value.
            string compInstPath = IDECommon.Common.GetValFromRegistry(regPathCompilerInstall);
            varMap.Add("CompInstalPath",new IDEVar("CompInstalPath",compInstPath));

            tempNode = configDoc.SelectSingleNode("/Compilerdef/DebugInfo");
            // Trimmed and compared without regard to case, so True or TRUE with spaces enable
            // debugging; any other value leaves debugSupported as it was.
            if (String.Compare(tempNode.Attributes["Supported"].Value.Trim(), "true", true) == 0)
            {
                debugSupported = true;
            }

            // A StartUpCode element in the compiler definition takes precedence; the target
            // definition is read only when the compiler has no such element at all, so a compiler
            // element without Path still stops the target lookup.
            tempNode = configDoc.SelectSingleNode("/Compilerdef/StartUpCode");
            if (tempNode != null)
            {
                if (IDECommon.Common.AttributeExists(tempNode, "Path"))
                {
                    startUpCodePath = tempNode.Attributes["Path"].Value;
                    // This substitution is why the variable map must be filled before
                    // LoadConfigProperties runs.
                    startUpCodePath = ReplaceKeys(startUpCodePath);
                }
            }
            else
            {
                XmlTextReader targetReader = new XmlTextReader(IDECommon.Common.AppPath() + @"\Target\" + targetName + ".xml");

                XmlDocument targetDoc = new XmlDocument();
                targetDoc.Load(targetReader);
                targetReader.Close();

               tempNode = targetDoc.SelectSingleNode("/Target/StartUpCode");
               if (tempNode != null)
               {
                    if (IDECommon.Common.AttributeExists(tempNode, "Path"))
                    {
                        startUpCodePath = tempNode.Attributes["Path"].Value;
                        startUpCodePath = ReplaceKeys(startUpCodePath);
                    }
               }
            }
 
            // collecting help info
            tempNode = configDoc.SelectSingleNode("/Compilerdef/HelpFiles");
            ICollection keysColl = varMap.Keys;
            HelpFile helpFile;

            // Each HelpFiles child needs Text and Url attributes. The URL is substituted one
            // variable at a time, each pass starting from the previous result; for example
            // %ProjDir%\doc.htm with ProjDir D:\p\ becomes D:\p\\doc.htm, and the collapse below
            // turns it into D:\p\doc.htm.
            foreach( XmlNode helpDef in tempNode)
            {
                helpFile.url = string.Empty;
                helpFile.menuName = helpDef.Attributes["Text"].Value;
                foreach (string key in keysColl)
                {
                    if (helpDef.Attributes["Url"].Value.IndexOf(key) != -1)
                    {
                        helpFile.url = (helpFile.url == string.Empty ? helpDef.Attributes["Url"].Value : helpFile.url).Replace("%" + key + "%", ((IDEVar)varMap[key]).varValue);
                    }
                }
                if (helpFile.url == string.Empty)
                    helpFile.url = helpDef.Attributes["Url"].Value;

                // Doubled backslashes, which arise when a directory value ending in a backslash is
                // followed by one in the template, become single ones.
                helpFile.url = helpFile.url.Replace(@"\\", @"\");
                
                HelpFiles.Add(helpFile);
            }
            reader.Close();

            // loading debug props only if dbg options present in config file
            if (File.Exists(IDECommon.Common.AppPath() + @"\Compiler\" + compilerName + "_DEBUGPRJ.dbg") == true)
            {
                reader = new XmlTextReader(IDECommon.Common.AppPath() + @"\Compiler\" + compilerName + "_DEBUGPRJ.dbg");

                configDoc.Load(reader);

                XmlNode debugPrjNode;
                debugPrjNode = configDoc.SelectSingleNode("/DebugInfo/PrjFiledef");
                debugPrjFileFormat = debugPrjNode.OuterXml;

                XmlNodeList commands = configDoc.SelectNodes("/DebugInfo/Commands/Command");
                if (commands != null)
                {
                    DebugCmds = new Hashtable();
                    foreach (XmlNode cmd in commands)
                    {
                        // Commands are keyed by their Name attribute; Hashtable.Add throws on a
                        // name that appears twice.
                        DebugCmds.Add(cmd.Attributes["Name"].Value, new Commands(cmd.Attributes["Name"].Value, cmd.OuterXml));
                    }
                    reader.Close();
                }
            }
        }

        public ArrayList GetHelpInfo()
        {
            return HelpFiles;
        }

        /// <summary>
        /// Adds one IDEVar per variable element under Variables in the compiler or target
        /// definition, nested as tab, then group, then variable. Each variable needs a Name, and an
        /// OptTag unless it has child nodes; ListSep is optional. Any exception, such as a missing
        /// file or a duplicate name, is written to the compiler log and the remaining variables of
        /// that file are not added.
        /// </summary>
        private void LoadDefaultSettings(IDECommon.Settings paramSetting)
        {
            string varName,optVal, tagVal;
            char[] listSep = null;
            varName = optVal = string.Empty;

            XmlDocument xmlDoc = new XmlDocument();

            try
            {
                XmlTextReader reader=null;
                XmlNode varDefs=null;

                if (paramSetting == IDECommon.Settings.CompilerSetting)
                {
                    reader = new XmlTextReader(IDECommon.Common.AppPath() + @"\Compiler\" + compilerName + ".xml");
                    xmlDoc.Load(reader);

                    varDefs = xmlDoc.SelectSingleNode("/Compilerdef/Variables");
                }
                else
                {
                    reader = new XmlTextReader(IDECommon.Common.AppPath() + @"\Target\" + targetName + ".xml");
                    xmlDoc.Load(reader);

                    varDefs = xmlDoc.SelectSingleNode("/Target/Variables");
                } 
                reader.Close();

                foreach (XmlNode settingTabs in varDefs)
                {
                    foreach (XmlNode varGroup in settingTabs)
                    {
                        foreach (XmlNode varElm in varGroup)
                        {
                            if (IDECommon.Common.AttributeExists(varElm, "Name"))
                                varName = varElm.Attributes["Name"].Value;
                            else
                                throw new Exception("Expecting Name in Var element " + varName);

                            // Reset for each element so the previous variable's default, tag or
                            // separator does not carry over.
                            optVal = string.Empty;
                            tagVal = string.Empty;
                            listSep = null;

                            if (IDECommon.Common.AttributeExists(varElm, "Default"))
                                optVal = varElm.Attributes["Default"].Value;

                            if (IDECommon.Common.AttributeExists(varElm, "OptTag"))
                                tagVal = varElm.Attributes["OptTag"].Value;
                            else if (varElm.ChildNodes.Count == 0 && !IDECommon.Common.AttributeExists(varElm, "OptTag"))
                                throw new Exception("Expecting OptTag in Var element " + varName);

                            if (IDECommon.Common.AttributeExists(varElm, "ListSep"))
                            {
                                listSep = varElm.Attributes["ListSep"].Value.ToCharArray();
                            }

                            // When the first child is Options, the Default text is replaced by the
                            // Value of the option whose Text matches; for Default Fast and an
                            // option with Text Fast and Value -O2, the variable starts as -O2.
                            // With no match the Default text stays.
                            if (varElm.ChildNodes.Count > 0 && varElm.ChildNodes[0].Name == "Options")
                            {
                                foreach (XmlNode optElement in varElm.ChildNodes[0])
                                {
                                    if (optElement.Attributes["Text"].Value == optVal)
                                        optVal = optElement.Attributes["Value"].Value;
                                } 
                            }
                            varMap.Add(varName, new IDEVar(varName, optVal, tagVal, listSep));
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                frmMainMDI.instance.compilerLog.LogMessage(exception.Message, true);
            }
        }


        /// <summary>
        /// Both flags start true, so the first build after loading always regenerates the makefile;
        /// the build code clears them once generation succeeds.
        /// </summary>
        public bool  settingChnged = true;
        public bool  flChanged = true;
        public bool debugSupported = false;

        /// <summary>
        /// Process, log file and reader of the current run, shared by Build, Rebuild, the debugger
        /// command path and timerClock_Tick.
        /// </summary>
        Process makeProcess = null;
 
        System.IO.FileInfo fileInfo = null;
        System.IO.FileStream fileStream = null;
        System.IO.StreamReader errorReader = null;

        /// <summary>
        /// Set true when Build or Rebuild starts a run and back to false when the run ends or
        /// fails.
        /// </summary>
        bool makeProcessing = false;

        /// <summary>
        /// Tails the log file of the running process. Each tick reads every line written so far;
        /// the file was opened with ReadWrite sharing, so the shell can keep writing while it is
        /// read. On exit the handler detaches itself and stops the timer so the next run does not
        /// add a second handler, closes reader, stream and process, re-enables the toolbar and has
        /// the log check the build result.
        /// </summary>
        private void timerClock_Tick(object sender, System.EventArgs e)
        {
            try
            {
                string opLine = string.Empty;
                // Whether make has exited is taken before reading, so its last lines are read
                // before the log is closed.
                bool exited = makeProcess.HasExited;

                while ((opLine = errorReader.ReadLine()) != null)
                {
                    frmMainMDI.instance.compilerLog.LogMessage(opLine, false);
                }

                if (exited == true)
                {
                    timerClock.Tick -= new System.EventHandler(this.timerClock_Tick);
                    timerClock.Stop();
                    errorReader.Close();
                    fileStream.Close();

                    makeProcess.Close();
                    makeProcessing=false;
                    IDEWorkSpace.SingleInstance.ToolbarBtnEnDisable(true);
                    frmMainMDI.instance.compilerLog.CheckBldSuccess();
                }
            }
            catch (Exception ex)
            {
                // An error ends the run the same way as a normal exit, except that the build
                // result is not checked.
                frmMainMDI.instance.compilerLog.LogMessage(ex.Message, true);
                makeProcess.Close();
                timerClock.Tick -= new System.EventHandler(this.timerClock_Tick);
                timerClock.Stop();
                errorReader.Close();
                fileStream.Close();
                makeProcessing = false;
                IDEWorkSpace.SingleInstance.ToolbarBtnEnDisable(true);
            }
        }

        /// <summary>
        /// Starts a fixed program through the command shell, waits for its log file to appear and
        /// then tails it with the timer as Build does. The wait loop checks again immediately each
        /// time, without a sleep or a limit on tries.
        /// </summary>
        public void Build1()
        {
            fileInfo = new FileInfo(@"C:\TestMAKE\errorlog.txt");
            if (fileInfo.Exists == true)
                fileInfo.Delete();

            makeProcess = new Process();
            makeProcess.StartInfo.FileName = Environment.GetEnvironmentVariable("COMSPEC");
            makeProcess.StartInfo.Arguments = @"/c C:\TestMAKE\compilermsgs\CompilerMsgs\formCompilerMsgsTst\bin\Debug\formCompilerMsgsTst.exe";
            makeProcess.StartInfo.UseShellExecute =false;
            makeProcess.StartInfo.CreateNoWindow =true;
            makeProcess.StartInfo.RedirectStandardError = false;

            if (makeProcess.Start() == false)
            {
                MessageBox.Show("Error in make.exe");
                return;
            }

            fileInfo = new FileInfo(@"C:\TestMAKE\errorlog.txt");
            while (fileInfo.Exists == false)
            {
                fileInfo = new FileInfo(@"C:\TestMAKE\errorlog.txt");
            }

            fileStream = fileInfo.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            errorReader = new StreamReader(fileStream);

            frmMainMDI.instance.compilerLog.ClearMessages();
            timerClock.Start();
            timerClock.Tick += new System.EventHandler(this.timerClock_Tick);

        }


        /// <summary>
        /// Returns the debugger's InstallDir value from the local machine hive, or null after an
        /// error box when the key is missing. Registry names are not case-sensitive, so the
        /// upper-cased key and value names still match.
        /// </summary>
        private string GetDbgInstallDir()
        {
            RegistryKey localMachineKey;
            RegistryKey miniMonDbgkey;

            localMachineKey = Registry.LocalMachine;
            string tempKey = "SOFTWARE\\Pelrebex Technologies\\MiniIDE\\MiniMon";
            miniMonDbgkey = localMachineKey.OpenSubKey(tempKey.ToUpper());

            string dirName = "InstallDir";

            if (miniMonDbgkey == null)
            {
                MessageBox.Show("Error in Opening Registry Key", "IAF", MessageBoxButtons.OK,MessageBoxIcon.Error);
                return null;
            }

            return (string)miniMonDbgkey.GetValue(dirName.ToUpper());
        }

        /// <summary>
        /// The directory of the executing assembly, converted to its short path form, followed by
        /// the "make" folder and a separator.
        /// </summary>
        private string GetInstCmdPath()
        {
            // Removing file:\ leaves an ordinary directory path unchanged.
            string execPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            execPath = execPath.Replace(@"file:\", "");
            
            return IDECommon.Common.ToShortPathName(execPath) + Path.DirectorySeparatorChar + "make" + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// Runs a named debugger command: refreshes the debugger project file, writes the command's
        /// script to cmd.txt in the make folder, then starts it through ExecuteCmd. An unknown
        /// name, or a compiler with no debug definition, fails at the lookup and is only logged.
        /// </summary>
        public void ExcecuteDbgCmds(string paraCmd)
        {
            try
            {
                frmMainMDI.instance.compilerLog.ClearMessages();
                frmMainMDI.instance.compilerLog.LogMessage(paraCmd + " command in Process.......", false);
                IDEWorkSpace.SingleInstance.BuildMenuItmsEnDisable(false);
                GenerateDebugPrjFile();

                string cmdFile = GetInstCmdPath() + "cmd.txt";
                IDEScriptDef tempDef = new IDEScriptDef(((Commands)DebugCmds[paraCmd]).command);
                tempDef.Generate(cmdFile);
                ExecuteCmd();
            }
            catch (Exception exception)
            {
                frmMainMDI.instance.compilerLog.LogMessage(exception.Message, true);
            }
        }

        // Excecuting the command encapsulated in the cmd.txt file
        private void ExecuteCmd()
        {
            try
            {
                string cmdFile, errFile;


                cmdFile = errFile = GetInstCmdPath();
                cmdFile += "cmd.txt";
                errFile += "errorLog.txt";

                makeProcess = new Process();
                makeProcess.StartInfo.FileName = Environment.GetEnvironmentVariable("COMSPEC");
                makeProcess.StartInfo.Arguments = @"/c " + IDECommon.Common.ToShortPathName(GetDbgInstallDir()) 
                                                + @"MiniMonCL.exe < " + cmdFile +" > " + errFile;

                makeProcess.StartInfo.UseShellExecute = false;
                makeProcess.StartInfo.CreateNoWindow = true;
                makeProcess.StartInfo.RedirectStandardError = false;

                if (makeProcess.Start() == false)
                    throw new Exception("Error in Executing the command");
    
                fileInfo = new FileInfo(errFile);
                uint counter;
                // Waits up to 100 rounds of 100 ms, about ten seconds, for the shell to create the
                // output file; the counter reaching 100 means it never appeared.
                for (counter = 0; fileInfo.Exists == false && counter != 100; counter++)
                {
                    System.Threading.Thread.Sleep(100);
                    fileInfo = new FileInfo(errFile);
                }

                if (counter >= 100)
                {
                    MessageBox.Show("Error in creating ErrorLog.txt");
                    IDEWorkSpace.SingleInstance.ToolbarBtnEnDisable(true);
                    return;
                }

                fileStream = fileInfo.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                errorReader = new StreamReader(fileStream);

                timerClock.Start();
                timerClock.Tick += new System.EventHandler(this.timerClock_Tick);
            }
            catch (Exception exception)
            {
                frmMainMDI.instance.compilerLog.LogMessage(exception.Message, true);
                IDEWorkSpace.SingleInstance.ToolbarBtnEnDisable(true);
            }
        }

        /// <summary>
        /// Regenerates the makefile under the same conditions as Build but starts no process.
        /// </summary>
        public void ForBldSoln()
        {
            string makeFile = ((IDEVar)varMap["ProjDir"]).varValue + projectName + "_makefile";

            if (!File.Exists(makeFile) || flChanged || settingChnged)
            {
                IDECommon.Common.fileGeneration = IDECommon.FileGeneration.MakeFileGeneration;

                // generate make file / debug project file now
                IDEScriptDef tempDef = new IDEScriptDef(makeFileFormat);
                tempDef.Generate(((IDEVar)varMap["ProjDir"]).varValue + Path.DirectorySeparatorChar + projectName + "_makefile");

                flChanged = false;
                settingChnged = false;
            }

        }

        /// <summary>
        /// Returns true when there is no CompInstalPath variable; false when it is blank or names a
        /// directory that does not exist.
        /// </summary>
        public bool CompilerPathExists()
        {
            if (varMap.ContainsKey("CompInstalPath"))
            {
                IDEVar var = (IDEVar)varMap["CompInstalPath"];

                if (var.varValue.Trim() == "")
                    return false;

                if (Directory.Exists(var.varValue.Trim()) == false)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the missing source paths, most recently checked first, each followed by a
        /// newline, or null when all exist. With a.c and then b.c missing, the result is b.c,
        /// newline, a.c, newline.
        /// </summary>
        private string FileExistsForBld()
        {
            string retStr = null;
            ArrayList tempArrList = fileManager.GetSourceList();
            
            foreach(IDEFileManager.FileInformation fileInfo in tempArrList)
            {
                if(!File.Exists(fileInfo.filePath))
                    retStr = fileInfo.filePath + "\n" + retStr;
            }
            return retStr;
        }

        /// <summary>
        /// Makes sure CompInstalPath holds the compiler's install directory. The InstallDir value
        /// under the compiler's own registry key overrides the value LoadConfigProperties read;
        /// when there is none, a dialog asks for the path, which is saved to the registry and the
        /// map. Cancelling returns false, as does any exception, which is logged.
        /// </summary>
        public bool CompilerCheck()
        {
            try
            {
                const string entryName = "InstallDir";
                string value = null;

                RegistryKey localMachineKey = Registry.LocalMachine;
                
                string tempKeyStr = "SOFTWARE\\Pelrebex Technologies\\MiniIDE\\" + compilerName;
                RegistryKey regKey = localMachineKey.OpenSubKey(tempKeyStr.ToUpper());

                if (regKey != null)
                {
                    value = (string)regKey.GetValue(entryName.ToUpper());
                    // Removed first because Hashtable.Add throws on an existing key.
                    if (varMap.ContainsKey("CompInstalPath"))
                        varMap.Remove("CompInstalPath");

                    varMap.Add("CompInstalPath", new IDEVar("CompInstalPath", value));
                }


                if (value == null)
                {
                    frmCmpInfo cmpInfo = new frmCmpInfo(compilerName, null);
                    cmpInfo.ShowDialog();

                    if (cmpInfo.DialogResult == DialogResult.OK)
                    {
                        // CreateSubKey opens the key if it already exists and creates it
                        // otherwise, with write access under the local machine hive.
                        RegistryKey newRegKey = localMachineKey.CreateSubKey(tempKeyStr);
                        newRegKey.SetValue(entryName.ToUpper(), cmpInfo.SelectedCmpPath);

                        if (varMap.ContainsKey("CompInstalPath"))
                            varMap.Remove("CompInstalPath");

                        varMap.Add("CompInstalPath", new IDEVar("CompInstalPath", cmpInfo.SelectedCmpPath));

                        localMachineKey.Close();
                        newRegKey.Close();
                    }
                    else
                        return false;
                }

                return true;
            }
            catch (Exception exception)
            {
                frmMainMDI.instance.compilerLog.LogMessage(exception.Message, true);
                return false;
            }
        }

        /// <summary>
        /// Checks that the compiler path is known, that there are source files and that all are on
        /// disk, then saves open files, regenerates the makefile if needed and starts make in the
        /// background. A successful start leaves re-enabling the toolbar and checking the result to
        /// timerClock_Tick.
        /// </summary>
        public void Build()
        {
            string pathVal = "";
            try
            {
                frmMainMDI.instance.compilerLog.ClearMessages();

                if (CompilerCheck() == false)
                    return;

                if (fileManager.GetSourceList().Count == 0)
                {
                    MessageBox.Show("Can't Build, no source files   ", "Mini IDE", MessageBoxButtons.OK, MessageBoxIcon.Question);
                    return;
                }

                string notExistsFiles = null;

                if ((notExistsFiles = FileExistsForBld()) != null)
                {
                    MessageBox.Show("Build failed, following file(s) not found in the specified path" +
                                    "                                            " + "\n\n" + notExistsFiles, "Mini IDE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }


                IDEWorkSpace.SingleInstance.BuildMenuItmsEnDisable(false);
                makeProcessing = true;
                fileManager.SaveAllFiles();

                frmMainMDI.instance.compilerLog.ClearMessages();

                try
                {
                    // check up-to-dateness of makefile, standard or debug projectfile
                    string makeFile = ((IDEVar)varMap["ProjDir"]).varValue + projectName + "_makefile";
                    
                    //if required regenerate the files and proceed
                    if (!File.Exists(makeFile) || flChanged || settingChnged)
                    {
                        IDECommon.Common.fileGeneration = IDECommon.FileGeneration.MakeFileGeneration;

                        // generate make file / debug project file now
                        IDEScriptDef tempDef = new IDEScriptDef(makeFileFormat);
                        tempDef.Generate(((IDEVar)varMap["ProjDir"]).varValue + "/" + projectName + "_makefile");

                        flChanged = false;
                        settingChnged = false;
                    }
                    
                    string makeExec = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    makeExec = makeExec.Replace(@"file:\", "");

                    fileInfo = new FileInfo(makeExec + @"\make\errorlog.txt");
                    if (fileInfo.Exists == true)
                        fileInfo.Delete();

                    makeProcess = new Process();
                    makeProcess.StartInfo.FileName = Environment.GetEnvironmentVariable("COMSPEC");
                    // The IDE's own PATH is kept so it can be put back on StartInfo afterwards.
                    pathVal = Environment.GetEnvironmentVariable("PATH");

                    IDEVar compInstPath = (IDEVar)varMap["CompInstalPath"];
                    // StartInfo's environment is a copy of this process's, so only the started
                    // shell sees this PATH, which replaces the old one with just the compiler
                    // directory and its bin folder.
                    makeProcess.StartInfo.EnvironmentVariables["PATH"] = compInstPath.varValue + ";" + compInstPath.varValue + @"\bin";


                    string tempPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + Path.DirectorySeparatorChar + "make";
                    tempPath = tempPath.Replace(@"file:\","");
                    // Short path forms avoid spaces that would split the cmd /c command line.
                    string errFileShortPath = IDECommon.Common.ToShortPathName(tempPath);

                    tempPath += @"\errorlog.txt";
                    errFileShortPath += Path.DirectorySeparatorChar + "errorlog.txt";

                    // Standard output and errors both go to errorlog.txt through > and 2>&1, so
                    // compiler errors reach the log too.
                    makeProcess.StartInfo.Arguments = @"/c " + IDECommon.Common.ToShortPathName(Path.Combine(makeExec, "make", "make.exe"))
                                                           + " -f \"" + IDECommon.Common.ToShortPathName(makeFile) + "\" > " + errFileShortPath + " 2>&1";
                     // make runs in the project directory, so relative paths in the makefile
                     // resolve there.
                     makeProcess.StartInfo.WorkingDirectory = ((IDEVar)varMap["ProjDir"]).varValue;
                     makeProcess.StartInfo.UseShellExecute = false;
                     makeProcess.StartInfo.CreateNoWindow = true;
                     makeProcess.StartInfo.RedirectStandardError = false;

                    if (makeProcess.Start() == false)
                    {
                        MessageBox.Show("Error in make.exe");
                        
                        //Restore the environment variables for PATH
                        makeProcess.StartInfo.EnvironmentVariables["PATH"] = pathVal;
                        return;
                    }
                    
                    //Restore the environment variables for PATH
                    makeProcess.StartInfo.EnvironmentVariables["PATH"] = pathVal;
                    
                    fileInfo = new FileInfo(tempPath);
                    uint counter;
                    // Waits up to 100 rounds of 100 ms for the shell to create the log; reaching
                    // 100 counts as failure and the run is abandoned.
                    for (counter = 0; fileInfo.Exists == false && counter != 100; counter++)
                    {
                        System.Threading.Thread.Sleep(100);
                        fileInfo = new FileInfo(tempPath);
                    }

                    if (counter >= 100)
                    {
                        MessageBox.Show("Error in creating ErrorLog.txt");
                        makeProcess.Close();
                        makeProcessing = false;
                        IDEWorkSpace.SingleInstance.ToolbarBtnEnDisable(true);
                        return;
                    }


                    // ReadWrite sharing lets this reader open the file while the shell still has
                    // it open for writing.
                    fileStream = fileInfo.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    errorReader = new StreamReader(fileStream);

                    timerClock.Start();
                    timerClock.Tick += new System.EventHandler(this.timerClock_Tick);

                    
                }
                catch (Exception exception)
                {
                    frmMainMDI.instance.compilerLog.LogMessage(exception.Message, true);
                    makeProcessing = false;
                    IDEWorkSpace.SingleInstance.ToolbarBtnEnDisable(true);
                }
                
            }
            catch (Exception exception)
            {
                frmMainMDI.instance.compilerLog.LogMessage(exception.Message, true);
                makeProcessing = false;
                IDEWorkSpace.SingleInstance.ToolbarBtnEnDisable(true);
            }
            finally
            {
                if (makeProcess != null)
                {
                    //Restore the environment variables for PATH
                    makeProcess.StartInfo.EnvironmentVariables["PATH"] = pathVal;
                }
            }
        }

        

        /// <summary>
        /// Same checks and makefile step as Build, then runs make with the clean target and waits
        /// for it before starting the normal make run, which is tailed like Build. The clean run's
        /// output is not redirected, so none of it reaches the log.
        /// </summary>
        public void Rebuild()
        {
            string pathVal = "";
            try
            {
                frmMainMDI.instance.compilerLog.ClearMessages();

                if (CompilerCheck() == false)
                    return;
            
                if (fileManager.GetSourceList().Count == 0)
                {
                    MessageBox.Show("Can't Rebuild, no source files   ", "Mini IDE", MessageBoxButtons.OK, MessageBoxIcon.Question);
                    return;
                }

                string notExistsFiles = null;

                if ((notExistsFiles = FileExistsForBld()) != null)
                {
                    MessageBox.Show("Rebuild failed, following file(s) not found in the specified path" +
                                    "                                            " + "\n\n" + notExistsFiles, "Mini IDE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                IDEWorkSpace.SingleInstance.BuildMenuItmsEnDisable(false);
                makeProcessing = true;
                fileManager.SaveAllFiles();

                try
                {
                    string makeFile = ((IDEVar)varMap["ProjDir"]).varValue + projectName + "_makefile";
                    
                    //if required regenerate the files and proceed
                    if (!File.Exists(makeFile) || flChanged || settingChnged)
                    {
                        IDECommon.Common.fileGeneration = IDECommon.FileGeneration.MakeFileGeneration;

                        // generate make file / debug project file now
                        IDEScriptDef tempDef = new IDEScriptDef(makeFileFormat);
                        tempDef.Generate(((IDEVar)varMap["ProjDir"]).varValue + "/" + projectName + "_makefile");

                        flChanged = false;
                        settingChnged = false;
                    }

                    //The make must be done based on new files only.
                    //So clean first,then build

                    string makeExec = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    makeExec = makeExec.Replace(@"file:\", "");

                    fileInfo = new FileInfo(makeExec + @"\make\errorlog.txt");
                    if (fileInfo.Exists == true)
                        fileInfo.Delete();

                    makeProcess = new Process();
                    makeProcess.StartInfo.FileName = Environment.GetEnvironmentVariable("COMSPEC");
                    pathVal = Environment.GetEnvironmentVariable("PATH");

                    IDEVar compInstPath = (IDEVar)varMap["CompInstalPath"];
                    makeProcess.StartInfo.EnvironmentVariables["PATH"] = compInstPath.varValue + ";" + compInstPath.varValue + @"\bin";

                    string tempPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + Path.DirectorySeparatorChar + "make";
                    tempPath = tempPath.Replace(@"file:\","");
                    string errFileShortPath = IDECommon.Common.ToShortPathName(tempPath);

                    tempPath += @"\errorlog.txt";
                    errFileShortPath += Path.DirectorySeparatorChar + "errorlog.txt";

                    makeProcess.StartInfo.Arguments = @"/c " + IDECommon.Common.ToShortPathName(Path.Combine(makeExec, "make", "make.exe"))
                                                           + " -f \"" + IDECommon.Common.ToShortPathName(makeFile) + "\" clean";
                    makeProcess.StartInfo.WorkingDirectory = ((IDEVar)varMap["ProjDir"]).varValue;
                    makeProcess.StartInfo.UseShellExecute = false;
                    makeProcess.StartInfo.CreateNoWindow = true;
                    makeProcess.StartInfo.RedirectStandardError = false;

                    if (makeProcess.Start() == false)
                    {
                        MessageBox.Show("Error in make.exe");
                        return;
                    }

                    // Blocks the UI thread until clean finishes, so the build does not start while
                    // files are still being removed.
                    makeProcess.WaitForExit();

                    // The same Process object is started again with new arguments; StartInfo still
                    // carries the compiler PATH, so both runs see it.
                    makeProcess.StartInfo.Arguments = @"/c " + IDECommon.Common.ToShortPathName(Path.Combine(makeExec, "make", "make.exe"))
                                                           + " -f \"" + IDECommon.Common.ToShortPathName(makeFile) + "\" > " + errFileShortPath + " 2>&1";
                    if (makeProcess.Start() == false)
                    {
                        MessageBox.Show("Error in make.exe");
                        return;
                    }
                    fileInfo = new FileInfo(tempPath);
                    uint counter;
                    for (counter = 0; fileInfo.Exists == false && counter != 100; counter++)
                    {
                        System.Threading.Thread.Sleep(100);
                        fileInfo = new FileInfo(tempPath);
                    }

                    if (counter >= 100)
                    {
                        MessageBox.Show("Error in creating ErrorLog.txt");
                        makeProcess.Close();
                        makeProcessing = false;
                        IDEWorkSpace.SingleInstance.ToolbarBtnEnDisable(true);
                        return;
                    }


                    fileStream = fileInfo.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    errorReader = new StreamReader(fileStream);

                    timerClock.Start();
                    timerClock.Tick += new System.EventHandler(this.timerClock_Tick);
                }
                catch (Exception exception)
                {
                    frmMainMDI.instance.compilerLog.LogMessage(exception.Message, true);
                    makeProcessing = false;
                    IDEWorkSpace.SingleInstance.ToolbarBtnEnDisable(true);
                }
            }
            catch (Exception exception)
            {
                frmMainMDI.instance.compilerLog.LogMessage(exception.Message, true);
                makeProcessing = false;
                IDEWorkSpace.SingleInstance.ToolbarBtnEnDisable(true);
            }
            finally
            {
                if (makeProcess != null)
                {
                    //Restore the environment variables for PATH
                    makeProcess.StartInfo.EnvironmentVariables["PATH"] = pathVal;
                }
            }
        }


        /// <summary>
        /// Brings the debugger project file in line with the project. When the file does not exist
        /// it is generated whole from the PrjFiledef template. Otherwise each child of its root is
        /// paired with the template child one position later, kept verbatim when the template marks
        /// it Modify="No", and otherwise written from the template's attribute text with %Name%
        /// variables filled in.
        /// </summary>
        private void GenerateDebugPrjFile()
        {
            try
            {
                // Tells the script generator that this output is a debugger project file rather
                // than a makefile.
                IDECommon.Common.fileGeneration = IDECommon.FileGeneration.DebugProjectFileGeneration;
                string debugProjFile = ((IDEVar)varMap["ProjDir"]).varValue + Path.GetFileNameWithoutExtension(ProjectName) + ".mmprj";

                if (!File.Exists(debugProjFile))
                {
                    // generate debug project file now
                    IDEScriptDef tempDef = new IDEScriptDef(debugPrjFileFormat);
                    tempDef.Generate(debugProjFile);
                    return;
                }

                //Check for difference in IDE project settings and debug project,
                // if exists modify the debug project file with IDE project settings
                ICollection keyColl = varMap.Keys;

                // Load MiniMon Debugger project file in DOM
                XmlDocument mmPrjDoc = new XmlDocument();
                mmPrjDoc.XmlResolver = null;
                // The existing file is loaded before the StreamWriter below opens it, because
                // opening it for writing empties it.
                mmPrjDoc.Load(debugProjFile);


                XmlDocument debugPrjDoc = new XmlDocument();
                StringReader sr = new StringReader(debugPrjFileFormat);
                XmlTextReader reader = new XmlTextReader(sr);
                debugPrjDoc.Load(reader);
                
                // open the MiniMon Project File
                StreamWriter dFile = new StreamWriter(debugProjFile);

                XmlNode root;
                XmlNode valRoot;

                root = mmPrjDoc.SelectSingleNode("//MiniMonProject");
                valRoot = debugPrjDoc.SelectSingleNode("//PrjFiledef");

                dFile.WriteLine("<MiniMonProject>");
                
                string tempString=string.Empty;
                for (int j = 0; j < root.ChildNodes.Count; j++)
                {
                    XmlNode node = root.ChildNodes[j];
                    // Template children are offset by one against the file's children.
                    XmlNode valNode = valRoot.ChildNodes[j + 1];
                    if (IDECommon.Common.AttributeExists(valNode, "Modify") && valNode.Attributes["Modify"].Value == "No")
                    {
                        dFile.WriteLine(node.OuterXml);
                    }
                    else
                    {
                        for (int i = 0; i < node.Attributes.Count; i++)
                        {
                            tempString = valNode.Attributes[i].Value;

                            foreach (string key in keyColl)
                            {
                                if (tempString.IndexOf(key) != -1)
                                {
                                    tempString = tempString.Replace("%" + key + "%", ((IDEVar) varMap[key]).Tostring());
                                }
                            }
                        }
                        dFile.WriteLine(tempString);

                    }
                }

                dFile.WriteLine("</MiniMonProject>");
                dFile.Close();
            }
            catch (Exception exception)
            {
                frmMainMDI.Instance.compilerLog.LogMessage(exception.Message, true);
            }
        }

        /// <summary>
        /// Refreshes the debugger project file, then starts the debugger only when the build output
        /// file exists.
        /// </summary>
        public void Debug()
        {
            try
            {
                GenerateDebugPrjFile();
                string debugProjFile = ((IDEVar)varMap["ProjDir"]).varValue + Path.GetFileNameWithoutExtension(ProjectName) + ".mmprj";

                if (FilesExist())
                {
                    InitiateMiniMon(debugProjFile);
                }
            }
            catch (Exception exception)
            {
                frmMainMDI.Instance.compilerLog.LogMessage(exception.Message, true);
            }
        }

        /// <summary>
        /// OutPutPathFile must already be in the variable map from a compiler or target definition;
        /// a relative value is resolved against the project directory.
        /// </summary>
        private bool FilesExist()
        {
            string outputFile = ((IDEVar) varMap["OutPutPathFile"]).varValue;
            if (!Path.IsPathRooted(outputFile))
                outputFile = IDECommon.Common.getFilePath(ProjectPath) + outputFile;

            if (File.Exists(outputFile) == false)
            {
                MessageBox.Show("Object file does not exist for this project", "MiniIDE", MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                return false;
            }

            return true;
        }
        
        object MiniMonInstance = null;
        /// <summary>
        /// Loads the debugger form from its install directory on the first call and reuses it
        /// afterwards; every call opens the project, hides the main window, shows the debugger form
        /// and connects. The type, its stopMMDebugging event and its OpenProject and Connect
        /// methods are found by name through reflection.
        /// </summary>
        private void InitiateMiniMon(string MiniMonPrjPath)
        {

            MiniMonPrjPath = MiniMonPrjPath.Replace(@"\\", @"\");

            RegistryKey localMachineKey;
            RegistryKey miniMonDbgkey;

            localMachineKey = Registry.LocalMachine;
            string tempKey = "SOFTWARE\\Pelrebex Technologies\\MiniIDE\\MiniMon";
            miniMonDbgkey = localMachineKey.OpenSubKey(tempKey.ToUpper());

            string dirName = "InstallDir";
            string value = null;
            if (miniMonDbgkey == null)
            {
                MessageBox.Show("MiniMon Debugger entry not found in the Registry ", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                try
                {
                    value = (string)miniMonDbgkey.GetValue(dirName.ToUpper());
                }
                catch (Exception e)
                {
                    frmMainMDI.instance.compilerLog.LogMessage(e.Message, true);
                }
            }

            if (value != null)
            {

                if (MiniMonInstance == null)
                {
                    // The registry value is joined to the file name directly, so it must end with
                    // a separator.
                    Assembly miniMonAssembly = Assembly.LoadFrom(value + "MiniMonGUI.exe");

                    MiniMonInstance = miniMonAssembly.CreateInstance("MiniMon.MMMainForm", false, BindingFlags.CreateInstance, null, null, null, null);

                    if (MiniMonInstance == null)
                    {
                        MessageBox.Show("Could not create an instance of Image file handler.");
                        return;
                    }

                    Type miniMonType = MiniMonInstance.GetType();
                    EventInfo stopMMDebuggingEvent = miniMonType.GetEvent("stopMMDebugging");

                    try
                    {
                        // Binds the event to the private StopDebugging method by name, ignoring
                        // case; a failure here is only written to the console.
                        Delegate stopMMDebuggingHandler = Delegate.CreateDelegate(stopMMDebuggingEvent.EventHandlerType, this, "StopDebugging", true);
                        stopMMDebuggingEvent.AddEventHandler(MiniMonInstance, stopMMDebuggingHandler);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message + "\n" + ex.StackTrace);
                    }

                }

                if (MiniMonInstance != null)
                {
                    Type miniMonType = MiniMonInstance.GetType();
                    object[] arg = new object[3];

                    arg[0] = MiniMonPrjPath;
                    // The project path, main window size and main window location are
                    // OpenProject's three arguments, in that order.
                    arg[1] = frmMainMDI.instance.Size;
                    arg[2] = frmMainMDI.instance.Location;

                    MethodInfo openProject = miniMonType.GetMethod("OpenProject");
                    openProject.Invoke(MiniMonInstance, arg);

                    frmMainMDI.instance.Visible = false;
                    ((Form)MiniMonInstance).Show();

                    MethodInfo connect = miniMonType.GetMethod("Connect");
                    connect.Invoke(MiniMonInstance, null);
                }
            }
        }

        /// <summary>
        /// Handler for the debugger's stop event: hides the debugger form and gives the main window
        /// that form's size and position before showing it again.
        /// </summary>
        private void StopDebugging()
        {
            ((Form)MiniMonInstance).Hide();
            frmMainMDI.instance.Height = ((Form)MiniMonInstance).Height;
            frmMainMDI.instance.Width = ((Form)MiniMonInstance).Width;
            frmMainMDI.instance.Top = ((Form)MiniMonInstance).Top;
            frmMainMDI.instance.Left = ((Form)MiniMonInstance).Left;
            frmMainMDI.instance.Visible = true;

        }
    }
}
