/*
 * Hosts the IDE's main MDI window: a docked workspace tree and compiler message pane, menus and a
 * toolbar whose commands act on the IDEWorkSpace singleton and its projects, and editor child
 * windows. A workspace is opened from a .dws file, or built from a .dpt project description whose
 * Key=value lines give the target, compiler and file list. While such a workspace is open, a
 * FileSystemWatcher and a one-second timer offer to reload it when the .dpt is written. Menu
 * enabling follows state: UpdateMenuAfterApplnOpen when no workspace is open, and
 * UpdateMenuAfterWorkSpace after each workspace, project or file change, with the Edit items
 * following the open editors. Compilers are discovered from XML files in the application's
 * Compiler folder, with install paths kept under HKEY_LOCAL_MACHINE. Editor window positions are
 * saved to a .dop file beside the workspace and restored after the window first shows.
 */
namespace NormeMex
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Diagnostics;
	using System.IO;
	using System.Xml;
	using System.Reflection;
	using Microsoft.Win32;
	using static IDECommon;

	/// <summary>
	/// Nearly every command changes IDEWorkSpace.SingleInstance first and then mirrors the change
	/// into tree and the menus. Tree nodes are addressed by project and directory indexes, so the
	/// workspace and the tree must be changed in the same order.
	/// </summary>
	public class frmMainMDI : System.Windows.Forms.Form
	{
        /// <summary>
        /// Extension of the window-layout file written by saveIdeOptionals and read by OpenIdeOpts.
        /// The file sits in the workspace folder and is named after the workspace, so a workspace
        /// named board in C:\proj gives C:\proj\board.dop.
        /// </summary>
        const string optFileExtension = ".dop";
		/// <summary>
		/// Workspace tree form, created in InitializeTreeAndCompilerMsgWindow and embedded in
		/// panelTreeView rather than shown as its own window.
		/// </summary>
		public frmTreeView tree;
		/// <summary>
		/// The instance made by this initializer is replaced in InitializeTreeAndCompilerMsgWindow;
		/// only the replacement is docked in panelCompilerMsg and receives the messages logged
		/// below.
		/// </summary>
		public frmCompilerMsg compilerLog=new frmCompilerMsg();
        public System.Windows.Forms.Timer formTimer=new Timer();
        public FileInfo formf = null;
        public FileStream formStream = null;
        public StreamReader formerrorReader = null;
        /// <summary>
        /// Compiler objects keyed by the name of their XML description file without extension.
        /// GetCompilersInfo fills it once, UpdateCompilerMenuItems lists its keys, and
        /// CompilerPathClick updates each entry's installedPath.
        /// </summary>
        public Hashtable compilers = new Hashtable();

		private System.Windows.Forms.MenuItem menuItemFile;
		public  System.Windows.Forms.ToolBar toolBarIDE;
		private System.Windows.Forms.PropertyGrid propertyGrid1;
		public System.Windows.Forms.MainMenu mainMenuIDE;
		private System.Windows.Forms.ImageList imageListIDE;
		private System.Windows.Forms.MenuItem menuItemOpen;
		private System.Windows.Forms.MenuItem menuItemClose;
		public System.Windows.Forms.StatusBar statusBarIDE;
		private System.Windows.Forms.ContextMenu contextMenuIDE;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MenuItem menuItemNew;
		private System.Windows.Forms.MenuItem menuItemSave;
		private System.Windows.Forms.MenuItem menuItemSaveAs;
		private System.Windows.Forms.MenuItem menuItemWorkSpace;
		private System.Windows.Forms.MenuItem menuItemNewWS;
		private System.Windows.Forms.MenuItem menuItemOpenWS;
		private System.Windows.Forms.MenuItem menuItemCloseWS;
		private System.Windows.Forms.MenuItem menuItemProject;
		private System.Windows.Forms.MenuItem menuItemNewPrj;
		private System.Windows.Forms.MenuItem menuItemExistingPrj;
		private System.Windows.Forms.MenuItem menuItemRemovePrj;
		private System.Windows.Forms.MenuItem menuItemPrjSettings;
		private System.Windows.Forms.MenuItem menuItemBuild;
		public System.Windows.Forms.MenuItem menuItemRun;
		public System.Windows.Forms.MenuItem menuItemBBuild;
		public System.Windows.Forms.MenuItem menuItemDebug;
		public System.Windows.Forms.MenuItem menuItemDownLoad;
		private System.Windows.Forms.MenuItem menuItemHelp;
		private System.Windows.Forms.MenuItem menuItemExit;
		private System.Windows.Forms.Panel panelCompilerMsg;
		private System.Windows.Forms.Splitter splitterCompilrMsg;
		private System.Windows.Forms.Panel panelTreeView;
		private System.Windows.Forms.ToolBarButton toolBarButtonSave;
		private System.Windows.Forms.ToolBarButton tbButtonNew;
		private System.Windows.Forms.ToolBarButton tbButtonOpen;
		private System.Windows.Forms.ToolBarButton tbButtonSave;
		private System.Windows.Forms.ToolBarButton tbButtonSep;
		public System.Windows.Forms.ToolBarButton tbButtonBuild;
        public System.Windows.Forms.ToolBarButton tbButtonDebug;
		/// <summary>
		/// Set by Main after the parameterless constructor returns, or at the very start of the
		/// path constructor; many handlers below reach the message pane through it rather than
		/// through this.
		/// </summary>
		public static frmMainMDI instance;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.StatusBarPanel statusBarPanel1;
		private System.Windows.Forms.StatusBarPanel statusBarPanel2;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem menuItem12;
		private System.Windows.Forms.MenuItem menuItemEdit;
		private System.Windows.Forms.MenuItem menuItemUndo;
		private System.Windows.Forms.MenuItem menuItemRedo;
		private System.Windows.Forms.MenuItem menuItemSelectAll;
		private System.Windows.Forms.MenuItem menuItemCut;
		private System.Windows.Forms.MenuItem menuItemCopy;
		private System.Windows.Forms.MenuItem menuItemPaste;
		private System.Windows.Forms.MenuItem menuItemFind;
		private System.Windows.Forms.MenuItem menuItem5;
		public System.Windows.Forms.MenuItem menuItemBldSoln;
		public System.Windows.Forms.ToolBarButton tButtonBldSoln;
		public System.Windows.Forms.ToolBarButton tbButtonRebuild;
		public System.Windows.Forms.MenuItem menuItemRebuild;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItemAbout;
		private System.Windows.Forms.ToolBarButton tbButtonPrjOptions;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItemCmpPath;
        /// <summary>
        /// Watches only the .dpt the current workspace was built from. It is replaced each time
        /// another .dpt is opened, and unhooked whenever that workspace is closed or replaced.
        /// </summary>
        private System.IO.FileSystemWatcher dptWatcher = null;
        /// <summary>
        /// One-second timer that turns a burst of write notifications into a single reload prompt.
        /// It keeps running while the dpt workspace is open, but it has a Tick handler only after a
        /// change has been seen.
        /// </summary>
        private System.Windows.Forms.Timer dptFileTimer = null;
        private System.Windows.Forms.Splitter splitterTreeView;

        /// <summary>
        /// Set by dptWatcher_Changed and cleared by the first dptFileTimer_Tick call that sees it,
        /// so one prompt covers every write made in the preceding second.
        /// </summary>
        private bool dptFileModified = false;
        /// <summary>
        /// Full path of the last .dpt opened; dptFileTimer_Tick rebuilds the workspace from this
        /// same path on reload.
        /// </summary>
        private string dptFileName = null;
		/// <summary>
		/// Used when the program starts with no arguments; instance is still null here and is
		/// assigned by Main only after this constructor returns.
		/// </summary>
		public frmMainMDI()
		{
			InitializeComponent();
			// Standalone start: the Exit menu ends the whole application, and closing the form
			// also closes the workspace.
			Common.calledFromOtherAppliation = false;
			menuItemRun.Enabled   = false;
			menuItemDownLoad.Enabled = false;
			// The tree and message panes must exist before GetCompilersInfo runs, because its
			// errors are written to compilerLog.
			InitializeTreeAndCompilerMsgWindow();
			// Fills compilers first, since UpdateCompilerMenuItems builds one submenu entry per
			// key of that table.
			GetCompilersInfo();
			UpdateCompilerMenuItems(this.menuItemCmpPath);
            // Leaves only New and Open Workspace, the compiler path items and Exit usable until a
            // workspace is opened.
            UpdateMenuAfterApplnOpen();
		}

		/// <summary>
		/// Used when the program starts with a path argument; it opens that workspace at once and
		/// fills the tree before the form is shown.
		/// </summary>
		public frmMainMDI(string prjFilePath,System.Drawing.Size winSize,System.Drawing.Point location)
		{
			// Assigned before anything else so that code reached during construction that goes
			// through instance finds this form.
			instance = this;
			// Marks this start as one with a path: Exit only closes this form, and
			// frmMainMDI_Closing leaves the workspace open.
			Common.calledFromOtherAppliation = true;
			InitializeComponent();
			menuItemRun.Enabled   = false;
			menuItemDownLoad.Enabled = false;
			// Debug starts disabled as well; UpdateMenuAfterWorkSpace at the end decides it again
			// from the active project's debugSupported.
			menuItemDebug.Enabled = false;
			InitializeTreeAndCompilerMsgWindow();
			GetCompilersInfo();
			UpdateCompilerMenuItems(this.menuItemCmpPath);
			UpdateMenuAfterApplnOpen();
			String projectName=String.Empty;
			IDEWorkSpace workspace=IDEWorkSpace.SingleInstance;
			// Derives the workspace name from the given path; OpenWorkSpace uses the same call
			// with the same flag.
			Common.GetFileNameAndPath(prjFilePath,out projectName,false);
			workspace.ActiveProjectIndex=0;
			workspace.OpenExistingWorkSpace(projectName,prjFilePath);
			// The tree is filled here the same way FrameWsTree does it, so a change to one of the
			// two walks belongs in both.
			tree.AddWorkSpaceNode(projectName);
			for(short projectCount=0;projectCount<workspace.ProjectCount;projectCount++)
			{
				IDEProject project=workspace.ProjectInstance(projectCount);
				IDEFileManager prjmgr=project.fileManager;
				// The tree calls below take workspace.CurrentProjectIndex as the project's tree
				// index, so it is moved to each project in turn.
				workspace.CurrentProjectIndex=projectCount;
				// The active project's node gets argument 0 and is then marked active; every other
				// project gets 1.
				if(project.bActiveProj)
				{
					tree.AddProjectNode(project.ProjectName,TreeRootNode,0);
					tree.SetActiveProject(workspace.CurrentProjectIndex);
				}
				else
				{
					tree.AddProjectNode(project.ProjectName,TreeRootNode,1);
				}
				// Directories are added in file-manager order, so the tree's directory index
				// equals dirIndex, the index AddFileNode is given for the files inside.
				for(short dirIndex=0;dirIndex<prjmgr.DirectoryCount;dirIndex++)
				{
					tree.AddDirectoryNode(prjmgr.GetDirectoryName(dirIndex),workspace.CurrentProjectIndex);
					for(short fileIndex=0;fileIndex<prjmgr.FileCount(dirIndex);fileIndex++)
					{
						tree.AddFileNode(prjmgr.GetFileName(dirIndex,fileIndex),workspace.CurrentProjectIndex,dirIndex);
					}
				}
			}
			// Left on the first project after the walk, not on the active one, because the loop
			// moved it to the last project.
			workspace.CurrentProjectIndex=0;
			UpdateMenuAfterWorkSpace();
            // Window layout is restored only after the workspace is open, because the .dop file is
            // found from the workspace path and name, and once this window shows, since editor
            // windows placed before their MDI parent shows do not keep their places.
            this.Shown += delegate { this.OpenIdeOpts(); };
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

		public static frmMainMDI Instance
		{
			get{return instance;}
		}
		/// <summary>
		/// Embeds the tree and message forms as child controls filling their docked panels instead
		/// of separate windows.
		/// </summary>
		private void InitializeTreeAndCompilerMsgWindow()
		{
			tree=new frmTreeView("WorkSpace Does'nt exist");
			// Replaces the field-initializer instance, so a reference taken before this call
			// points at a form that is never shown.
			compilerLog=new frmCompilerMsg();
			// A Form must have TopLevel set to false before it can be added to another control's
			// Controls collection; WinForms throws otherwise.
			tree.TopLevel=false;
			panelTreeView.Controls.Add(tree);
			tree.Dock=DockStyle.Fill;
			compilerLog.TopLevel=false;
			panelCompilerMsg.Controls.Add(compilerLog);
			compilerLog.Dock=DockStyle.Fill;
			tree.Show();
			compilerLog.Show();
			formTimer.Interval=300;
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmMainMDI));
			this.statusBarIDE = new System.Windows.Forms.StatusBar();
			this.statusBarPanel1 = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanel2 = new System.Windows.Forms.StatusBarPanel();
			this.mainMenuIDE = new System.Windows.Forms.MainMenu();
			this.menuItemFile = new System.Windows.Forms.MenuItem();
			this.menuItemNew = new System.Windows.Forms.MenuItem();
			this.menuItemOpen = new System.Windows.Forms.MenuItem();
			this.menuItemClose = new System.Windows.Forms.MenuItem();
			this.menuItemSave = new System.Windows.Forms.MenuItem();
			this.menuItemSaveAs = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItemWorkSpace = new System.Windows.Forms.MenuItem();
			this.menuItemNewWS = new System.Windows.Forms.MenuItem();
			this.menuItemOpenWS = new System.Windows.Forms.MenuItem();
			this.menuItemCloseWS = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItemExit = new System.Windows.Forms.MenuItem();
			this.menuItemEdit = new System.Windows.Forms.MenuItem();
			this.menuItemUndo = new System.Windows.Forms.MenuItem();
			this.menuItemRedo = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.menuItemSelectAll = new System.Windows.Forms.MenuItem();
			this.menuItemCut = new System.Windows.Forms.MenuItem();
			this.menuItemCopy = new System.Windows.Forms.MenuItem();
			this.menuItemPaste = new System.Windows.Forms.MenuItem();
			this.menuItem12 = new System.Windows.Forms.MenuItem();
			this.menuItemFind = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItemCmpPath = new System.Windows.Forms.MenuItem();
			this.menuItemProject = new System.Windows.Forms.MenuItem();
			this.menuItemNewPrj = new System.Windows.Forms.MenuItem();
			this.menuItemExistingPrj = new System.Windows.Forms.MenuItem();
			this.menuItemRemovePrj = new System.Windows.Forms.MenuItem();
			this.menuItemPrjSettings = new System.Windows.Forms.MenuItem();
			this.menuItemBuild = new System.Windows.Forms.MenuItem();
			this.menuItemBBuild = new System.Windows.Forms.MenuItem();
			this.menuItemRebuild = new System.Windows.Forms.MenuItem();
			this.menuItemBldSoln = new System.Windows.Forms.MenuItem();
			this.menuItemDebug = new System.Windows.Forms.MenuItem();
			this.menuItemRun = new System.Windows.Forms.MenuItem();
			this.menuItemDownLoad = new System.Windows.Forms.MenuItem();
			this.menuItemHelp = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItemAbout = new System.Windows.Forms.MenuItem();
			this.toolBarIDE = new System.Windows.Forms.ToolBar();
			this.tbButtonNew = new System.Windows.Forms.ToolBarButton();
			this.tbButtonOpen = new System.Windows.Forms.ToolBarButton();
			this.tbButtonSave = new System.Windows.Forms.ToolBarButton();
			this.tbButtonSep = new System.Windows.Forms.ToolBarButton();
			this.tbButtonBuild = new System.Windows.Forms.ToolBarButton();
			this.tButtonBldSoln = new System.Windows.Forms.ToolBarButton();
			this.tbButtonRebuild = new System.Windows.Forms.ToolBarButton();
			this.tbButtonDebug = new System.Windows.Forms.ToolBarButton();
			this.tbButtonPrjOptions = new System.Windows.Forms.ToolBarButton();
			this.imageListIDE = new System.Windows.Forms.ImageList(this.components);
			this.toolBarButtonSave = new System.Windows.Forms.ToolBarButton();
			this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
			this.contextMenuIDE = new System.Windows.Forms.ContextMenu();
			this.panelCompilerMsg = new System.Windows.Forms.Panel();
			this.splitterCompilrMsg = new System.Windows.Forms.Splitter();
			this.panelTreeView = new System.Windows.Forms.Panel();
			this.splitterTreeView = new System.Windows.Forms.Splitter();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel2)).BeginInit();
			this.SuspendLayout();
			// 
			// statusBarIDE
			// 
			this.statusBarIDE.AccessibleDescription = ((string)(resources.GetObject("statusBarIDE.AccessibleDescription")));
			this.statusBarIDE.AccessibleName = ((string)(resources.GetObject("statusBarIDE.AccessibleName")));
			this.statusBarIDE.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("statusBarIDE.Anchor")));
			this.statusBarIDE.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("statusBarIDE.BackgroundImage")));
			this.statusBarIDE.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("statusBarIDE.Dock")));
			this.statusBarIDE.Enabled = ((bool)(resources.GetObject("statusBarIDE.Enabled")));
			this.statusBarIDE.Font = ((System.Drawing.Font)(resources.GetObject("statusBarIDE.Font")));
			this.statusBarIDE.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("statusBarIDE.ImeMode")));
			this.statusBarIDE.Location = ((System.Drawing.Point)(resources.GetObject("statusBarIDE.Location")));
			this.statusBarIDE.Name = "statusBarIDE";
			this.statusBarIDE.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																							 this.statusBarPanel1,
																							 this.statusBarPanel2});
			this.statusBarIDE.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("statusBarIDE.RightToLeft")));
			this.statusBarIDE.ShowPanels = true;
			this.statusBarIDE.Size = ((System.Drawing.Size)(resources.GetObject("statusBarIDE.Size")));
			this.statusBarIDE.TabIndex = ((int)(resources.GetObject("statusBarIDE.TabIndex")));
			this.statusBarIDE.Text = resources.GetString("statusBarIDE.Text");
			this.statusBarIDE.Visible = ((bool)(resources.GetObject("statusBarIDE.Visible")));
			// 
			// statusBarPanel1
			// 
			this.statusBarPanel1.Alignment = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("statusBarPanel1.Alignment")));
			this.statusBarPanel1.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
			this.statusBarPanel1.Icon = ((System.Drawing.Icon)(resources.GetObject("statusBarPanel1.Icon")));
			this.statusBarPanel1.MinWidth = ((int)(resources.GetObject("statusBarPanel1.MinWidth")));
			this.statusBarPanel1.Text = resources.GetString("statusBarPanel1.Text");
			this.statusBarPanel1.ToolTipText = resources.GetString("statusBarPanel1.ToolTipText");
			this.statusBarPanel1.Width = ((int)(resources.GetObject("statusBarPanel1.Width")));
			// 
			// statusBarPanel2
			// 
			this.statusBarPanel2.Alignment = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("statusBarPanel2.Alignment")));
			this.statusBarPanel2.Icon = ((System.Drawing.Icon)(resources.GetObject("statusBarPanel2.Icon")));
			this.statusBarPanel2.MinWidth = ((int)(resources.GetObject("statusBarPanel2.MinWidth")));
			this.statusBarPanel2.Text = resources.GetString("statusBarPanel2.Text");
			this.statusBarPanel2.ToolTipText = resources.GetString("statusBarPanel2.ToolTipText");
			this.statusBarPanel2.Width = ((int)(resources.GetObject("statusBarPanel2.Width")));
			// 
			// mainMenuIDE
			// 
			this.mainMenuIDE.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.menuItemFile,
																						this.menuItemEdit,
																						this.menuItemProject,
																						this.menuItemBuild,
																						this.menuItemHelp,
																						this.menuItem3});
			this.mainMenuIDE.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("mainMenuIDE.RightToLeft")));
			// 
			// menuItemFile
			// 
			this.menuItemFile.Enabled = ((bool)(resources.GetObject("menuItemFile.Enabled")));
			this.menuItemFile.Index = 0;
			this.menuItemFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuItemNew,
																						 this.menuItemOpen,
																						 this.menuItemClose,
																						 this.menuItemSave,
																						 this.menuItemSaveAs,
																						 this.menuItem1,
																						 this.menuItemWorkSpace,
																						 this.menuItem2,
																						 this.menuItemExit});
			this.menuItemFile.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemFile.Shortcut")));
			this.menuItemFile.ShowShortcut = ((bool)(resources.GetObject("menuItemFile.ShowShortcut")));
			this.menuItemFile.Text = resources.GetString("menuItemFile.Text");
			this.menuItemFile.Visible = ((bool)(resources.GetObject("menuItemFile.Visible")));
			// 
			// menuItemNew
			// 
			this.menuItemNew.Enabled = ((bool)(resources.GetObject("menuItemNew.Enabled")));
			this.menuItemNew.Index = 0;
			this.menuItemNew.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemNew.Shortcut")));
			this.menuItemNew.ShowShortcut = ((bool)(resources.GetObject("menuItemNew.ShowShortcut")));
			this.menuItemNew.Text = resources.GetString("menuItemNew.Text");
			this.menuItemNew.Visible = ((bool)(resources.GetObject("menuItemNew.Visible")));
			this.menuItemNew.Click += new System.EventHandler(this.MenuItemHandler);
			// 
			// menuItemOpen
			// 
			this.menuItemOpen.Enabled = ((bool)(resources.GetObject("menuItemOpen.Enabled")));
			this.menuItemOpen.Index = 1;
			this.menuItemOpen.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemOpen.Shortcut")));
			this.menuItemOpen.ShowShortcut = ((bool)(resources.GetObject("menuItemOpen.ShowShortcut")));
			this.menuItemOpen.Text = resources.GetString("menuItemOpen.Text");
			this.menuItemOpen.Visible = ((bool)(resources.GetObject("menuItemOpen.Visible")));
			this.menuItemOpen.Click += new System.EventHandler(this.MenuItemHandler);
			// 
			// menuItemClose
			// 
			this.menuItemClose.Enabled = ((bool)(resources.GetObject("menuItemClose.Enabled")));
			this.menuItemClose.Index = 2;
			this.menuItemClose.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemClose.Shortcut")));
			this.menuItemClose.ShowShortcut = ((bool)(resources.GetObject("menuItemClose.ShowShortcut")));
			this.menuItemClose.Text = resources.GetString("menuItemClose.Text");
			this.menuItemClose.Visible = ((bool)(resources.GetObject("menuItemClose.Visible")));
			this.menuItemClose.Click += new System.EventHandler(this.MenuItemHandler);
			// 
			// menuItemSave
			// 
			this.menuItemSave.Enabled = ((bool)(resources.GetObject("menuItemSave.Enabled")));
			this.menuItemSave.Index = 3;
			this.menuItemSave.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemSave.Shortcut")));
			this.menuItemSave.ShowShortcut = ((bool)(resources.GetObject("menuItemSave.ShowShortcut")));
			this.menuItemSave.Text = resources.GetString("menuItemSave.Text");
			this.menuItemSave.Visible = ((bool)(resources.GetObject("menuItemSave.Visible")));
			this.menuItemSave.Click += new System.EventHandler(this.MenuItemHandler);
			// 
			// menuItemSaveAs
			// 
			this.menuItemSaveAs.Enabled = ((bool)(resources.GetObject("menuItemSaveAs.Enabled")));
			this.menuItemSaveAs.Index = 4;
			this.menuItemSaveAs.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemSaveAs.Shortcut")));
			this.menuItemSaveAs.ShowShortcut = ((bool)(resources.GetObject("menuItemSaveAs.ShowShortcut")));
			this.menuItemSaveAs.Text = resources.GetString("menuItemSaveAs.Text");
			this.menuItemSaveAs.Visible = ((bool)(resources.GetObject("menuItemSaveAs.Visible")));
			this.menuItemSaveAs.Click += new System.EventHandler(this.MenuItemHandler);
			// 
			// menuItem1
			// 
			this.menuItem1.Enabled = ((bool)(resources.GetObject("menuItem1.Enabled")));
			this.menuItem1.Index = 5;
			this.menuItem1.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem1.Shortcut")));
			this.menuItem1.ShowShortcut = ((bool)(resources.GetObject("menuItem1.ShowShortcut")));
			this.menuItem1.Text = resources.GetString("menuItem1.Text");
			this.menuItem1.Visible = ((bool)(resources.GetObject("menuItem1.Visible")));
			// 
			// menuItemWorkSpace
			// 
			this.menuItemWorkSpace.Enabled = ((bool)(resources.GetObject("menuItemWorkSpace.Enabled")));
			this.menuItemWorkSpace.Index = 6;
			this.menuItemWorkSpace.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							  this.menuItemNewWS,
																							  this.menuItemOpenWS,
																							  this.menuItemCloseWS});
			this.menuItemWorkSpace.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemWorkSpace.Shortcut")));
			this.menuItemWorkSpace.ShowShortcut = ((bool)(resources.GetObject("menuItemWorkSpace.ShowShortcut")));
			this.menuItemWorkSpace.Text = resources.GetString("menuItemWorkSpace.Text");
			this.menuItemWorkSpace.Visible = ((bool)(resources.GetObject("menuItemWorkSpace.Visible")));
			// 
			// menuItemNewWS
			// 
			this.menuItemNewWS.Enabled = ((bool)(resources.GetObject("menuItemNewWS.Enabled")));
			this.menuItemNewWS.Index = 0;
			this.menuItemNewWS.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemNewWS.Shortcut")));
			this.menuItemNewWS.ShowShortcut = ((bool)(resources.GetObject("menuItemNewWS.ShowShortcut")));
			this.menuItemNewWS.Text = resources.GetString("menuItemNewWS.Text");
			this.menuItemNewWS.Visible = ((bool)(resources.GetObject("menuItemNewWS.Visible")));
			this.menuItemNewWS.Click += new System.EventHandler(this.MenuItemHandler);
			// 
			// menuItemOpenWS
			// 
			this.menuItemOpenWS.Enabled = ((bool)(resources.GetObject("menuItemOpenWS.Enabled")));
			this.menuItemOpenWS.Index = 1;
			this.menuItemOpenWS.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemOpenWS.Shortcut")));
			this.menuItemOpenWS.ShowShortcut = ((bool)(resources.GetObject("menuItemOpenWS.ShowShortcut")));
			this.menuItemOpenWS.Text = resources.GetString("menuItemOpenWS.Text");
			this.menuItemOpenWS.Visible = ((bool)(resources.GetObject("menuItemOpenWS.Visible")));
			this.menuItemOpenWS.Click += new System.EventHandler(this.MenuItemHandler);
			// 
			// menuItemCloseWS
			// 
			this.menuItemCloseWS.Enabled = ((bool)(resources.GetObject("menuItemCloseWS.Enabled")));
			this.menuItemCloseWS.Index = 2;
			this.menuItemCloseWS.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemCloseWS.Shortcut")));
			this.menuItemCloseWS.ShowShortcut = ((bool)(resources.GetObject("menuItemCloseWS.ShowShortcut")));
			this.menuItemCloseWS.Text = resources.GetString("menuItemCloseWS.Text");
			this.menuItemCloseWS.Visible = ((bool)(resources.GetObject("menuItemCloseWS.Visible")));
			this.menuItemCloseWS.Click += new System.EventHandler(this.MenuItemHandler);
			// 
			// menuItem2
			// 
			this.menuItem2.Enabled = ((bool)(resources.GetObject("menuItem2.Enabled")));
			this.menuItem2.Index = 7;
			this.menuItem2.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem2.Shortcut")));
			this.menuItem2.ShowShortcut = ((bool)(resources.GetObject("menuItem2.ShowShortcut")));
			this.menuItem2.Text = resources.GetString("menuItem2.Text");
			this.menuItem2.Visible = ((bool)(resources.GetObject("menuItem2.Visible")));
			// 
			// menuItemExit
			// 
			this.menuItemExit.Enabled = ((bool)(resources.GetObject("menuItemExit.Enabled")));
			this.menuItemExit.Index = 8;
			this.menuItemExit.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemExit.Shortcut")));
			this.menuItemExit.ShowShortcut = ((bool)(resources.GetObject("menuItemExit.ShowShortcut")));
			this.menuItemExit.Text = resources.GetString("menuItemExit.Text");
			this.menuItemExit.Visible = ((bool)(resources.GetObject("menuItemExit.Visible")));
			this.menuItemExit.Click += new System.EventHandler(this.MenuItemHandler);
			// 
			// menuItemEdit
			// 
			this.menuItemEdit.Enabled = ((bool)(resources.GetObject("menuItemEdit.Enabled")));
			this.menuItemEdit.Index = 1;
			this.menuItemEdit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuItemUndo,
																						 this.menuItemRedo,
																						 this.menuItem7,
																						 this.menuItemSelectAll,
																						 this.menuItemCut,
																						 this.menuItemCopy,
																						 this.menuItemPaste,
																						 this.menuItem12,
																						 this.menuItemFind,
																						 this.menuItem4,
																						 this.menuItemCmpPath});
			this.menuItemEdit.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemEdit.Shortcut")));
			this.menuItemEdit.ShowShortcut = ((bool)(resources.GetObject("menuItemEdit.ShowShortcut")));
			this.menuItemEdit.Text = resources.GetString("menuItemEdit.Text");
			this.menuItemEdit.Visible = ((bool)(resources.GetObject("menuItemEdit.Visible")));
			this.menuItemEdit.Popup += new System.EventHandler(this.menuItemEdit_Popup);
			// 
			// menuItemUndo
			// 
			this.menuItemUndo.Enabled = ((bool)(resources.GetObject("menuItemUndo.Enabled")));
			this.menuItemUndo.Index = 0;
			this.menuItemUndo.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemUndo.Shortcut")));
			this.menuItemUndo.ShowShortcut = ((bool)(resources.GetObject("menuItemUndo.ShowShortcut")));
			this.menuItemUndo.Text = resources.GetString("menuItemUndo.Text");
			this.menuItemUndo.Visible = ((bool)(resources.GetObject("menuItemUndo.Visible")));
			this.menuItemUndo.Click += new System.EventHandler(this.MenuItemHandler);
			// 
			// menuItemRedo
			// 
			this.menuItemRedo.Enabled = ((bool)(resources.GetObject("menuItemRedo.Enabled")));
			this.menuItemRedo.Index = 1;
			this.menuItemRedo.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemRedo.Shortcut")));
			this.menuItemRedo.ShowShortcut = ((bool)(resources.GetObject("menuItemRedo.ShowShortcut")));
			this.menuItemRedo.Text = resources.GetString("menuItemRedo.Text");
			this.menuItemRedo.Visible = ((bool)(resources.GetObject("menuItemRedo.Visible")));
			this.menuItemRedo.Click += new System.EventHandler(this.MenuItemHandler);
			// 
			// menuItem7
			// 
			this.menuItem7.Enabled = ((bool)(resources.GetObject("menuItem7.Enabled")));
			this.menuItem7.Index = 2;
			this.menuItem7.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem7.Shortcut")));
			this.menuItem7.ShowShortcut = ((bool)(resources.GetObject("menuItem7.ShowShortcut")));
			this.menuItem7.Text = resources.GetString("menuItem7.Text");
			this.menuItem7.Visible = ((bool)(resources.GetObject("menuItem7.Visible")));
			// 
			// menuItemSelectAll
			// 
			this.menuItemSelectAll.Enabled = ((bool)(resources.GetObject("menuItemSelectAll.Enabled")));
			this.menuItemSelectAll.Index = 3;
			this.menuItemSelectAll.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemSelectAll.Shortcut")));
			this.menuItemSelectAll.ShowShortcut = ((bool)(resources.GetObject("menuItemSelectAll.ShowShortcut")));
			this.menuItemSelectAll.Text = resources.GetString("menuItemSelectAll.Text");
			this.menuItemSelectAll.Visible = ((bool)(resources.GetObject("menuItemSelectAll.Visible")));
			this.menuItemSelectAll.Click += new System.EventHandler(this.MenuItemHandler);
			// 
			// menuItemCut
			// 
			this.menuItemCut.Enabled = ((bool)(resources.GetObject("menuItemCut.Enabled")));
			this.menuItemCut.Index = 4;
			this.menuItemCut.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemCut.Shortcut")));
			this.menuItemCut.ShowShortcut = ((bool)(resources.GetObject("menuItemCut.ShowShortcut")));
			this.menuItemCut.Text = resources.GetString("menuItemCut.Text");
			this.menuItemCut.Visible = ((bool)(resources.GetObject("menuItemCut.Visible")));
			this.menuItemCut.Click += new System.EventHandler(this.MenuItemHandler);
			// 
			// menuItemCopy
			// 
			this.menuItemCopy.Enabled = ((bool)(resources.GetObject("menuItemCopy.Enabled")));
			this.menuItemCopy.Index = 5;
			this.menuItemCopy.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemCopy.Shortcut")));
			this.menuItemCopy.ShowShortcut = ((bool)(resources.GetObject("menuItemCopy.ShowShortcut")));
			this.menuItemCopy.Text = resources.GetString("menuItemCopy.Text");
			this.menuItemCopy.Visible = ((bool)(resources.GetObject("menuItemCopy.Visible")));
			this.menuItemCopy.Click += new System.EventHandler(this.MenuItemHandler);
			// 
			// menuItemPaste
			// 
			this.menuItemPaste.Enabled = ((bool)(resources.GetObject("menuItemPaste.Enabled")));
			this.menuItemPaste.Index = 6;
			this.menuItemPaste.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemPaste.Shortcut")));
			this.menuItemPaste.ShowShortcut = ((bool)(resources.GetObject("menuItemPaste.ShowShortcut")));
			this.menuItemPaste.Text = resources.GetString("menuItemPaste.Text");
			this.menuItemPaste.Visible = ((bool)(resources.GetObject("menuItemPaste.Visible")));
			this.menuItemPaste.Click += new System.EventHandler(this.MenuItemHandler);
			// 
			// menuItem12
			// 
			this.menuItem12.Enabled = ((bool)(resources.GetObject("menuItem12.Enabled")));
			this.menuItem12.Index = 7;
			this.menuItem12.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem12.Shortcut")));
			this.menuItem12.ShowShortcut = ((bool)(resources.GetObject("menuItem12.ShowShortcut")));
			this.menuItem12.Text = resources.GetString("menuItem12.Text");
			this.menuItem12.Visible = ((bool)(resources.GetObject("menuItem12.Visible")));
			// 
			// menuItemFind
			// 
			this.menuItemFind.Enabled = ((bool)(resources.GetObject("menuItemFind.Enabled")));
			this.menuItemFind.Index = 8;
			this.menuItemFind.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemFind.Shortcut")));
			this.menuItemFind.ShowShortcut = ((bool)(resources.GetObject("menuItemFind.ShowShortcut")));
			this.menuItemFind.Text = resources.GetString("menuItemFind.Text");
			this.menuItemFind.Visible = ((bool)(resources.GetObject("menuItemFind.Visible")));
			this.menuItemFind.Click += new System.EventHandler(this.MenuItemHandler);
			// 
			// menuItem4
			// 
			this.menuItem4.Enabled = ((bool)(resources.GetObject("menuItem4.Enabled")));
			this.menuItem4.Index = 9;
			this.menuItem4.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem4.Shortcut")));
			this.menuItem4.ShowShortcut = ((bool)(resources.GetObject("menuItem4.ShowShortcut")));
			this.menuItem4.Text = resources.GetString("menuItem4.Text");
			this.menuItem4.Visible = ((bool)(resources.GetObject("menuItem4.Visible")));
			// 
			// menuItemCmpPath
			// 
			this.menuItemCmpPath.Enabled = ((bool)(resources.GetObject("menuItemCmpPath.Enabled")));
			this.menuItemCmpPath.Index = 10;
			this.menuItemCmpPath.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemCmpPath.Shortcut")));
			this.menuItemCmpPath.ShowShortcut = ((bool)(resources.GetObject("menuItemCmpPath.ShowShortcut")));
			this.menuItemCmpPath.Text = resources.GetString("menuItemCmpPath.Text");
			this.menuItemCmpPath.Visible = ((bool)(resources.GetObject("menuItemCmpPath.Visible")));
			// 
			// menuItemProject
			// 
			this.menuItemProject.Enabled = ((bool)(resources.GetObject("menuItemProject.Enabled")));
			this.menuItemProject.Index = 2;
			this.menuItemProject.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							this.menuItemNewPrj,
																							this.menuItemExistingPrj,
																							this.menuItemRemovePrj,
																							this.menuItemPrjSettings});
			this.menuItemProject.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemProject.Shortcut")));
			this.menuItemProject.ShowShortcut = ((bool)(resources.GetObject("menuItemProject.ShowShortcut")));
			this.menuItemProject.Text = resources.GetString("menuItemProject.Text");
			this.menuItemProject.Visible = ((bool)(resources.GetObject("menuItemProject.Visible")));
			this.menuItemProject.Click += new System.EventHandler(this.MenuItemHandler);
			// 
			// menuItemNewPrj
			// 
			this.menuItemNewPrj.Enabled = ((bool)(resources.GetObject("menuItemNewPrj.Enabled")));
			this.menuItemNewPrj.Index = 0;
			this.menuItemNewPrj.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemNewPrj.Shortcut")));
			this.menuItemNewPrj.ShowShortcut = ((bool)(resources.GetObject("menuItemNewPrj.ShowShortcut")));
			this.menuItemNewPrj.Text = resources.GetString("menuItemNewPrj.Text");
			this.menuItemNewPrj.Visible = ((bool)(resources.GetObject("menuItemNewPrj.Visible")));
			this.menuItemNewPrj.Click += new System.EventHandler(this.MenuItemHandler);
			// 
			// menuItemExistingPrj
			// 
			this.menuItemExistingPrj.Enabled = ((bool)(resources.GetObject("menuItemExistingPrj.Enabled")));
			this.menuItemExistingPrj.Index = 1;
			this.menuItemExistingPrj.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemExistingPrj.Shortcut")));
			this.menuItemExistingPrj.ShowShortcut = ((bool)(resources.GetObject("menuItemExistingPrj.ShowShortcut")));
			this.menuItemExistingPrj.Text = resources.GetString("menuItemExistingPrj.Text");
			this.menuItemExistingPrj.Visible = ((bool)(resources.GetObject("menuItemExistingPrj.Visible")));
			this.menuItemExistingPrj.Click += new System.EventHandler(this.MenuItemHandler);
			// 
			// menuItemRemovePrj
			// 
			this.menuItemRemovePrj.Enabled = ((bool)(resources.GetObject("menuItemRemovePrj.Enabled")));
			this.menuItemRemovePrj.Index = 2;
			this.menuItemRemovePrj.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemRemovePrj.Shortcut")));
			this.menuItemRemovePrj.ShowShortcut = ((bool)(resources.GetObject("menuItemRemovePrj.ShowShortcut")));
			this.menuItemRemovePrj.Text = resources.GetString("menuItemRemovePrj.Text");
			this.menuItemRemovePrj.Visible = ((bool)(resources.GetObject("menuItemRemovePrj.Visible")));
			this.menuItemRemovePrj.Click += new System.EventHandler(this.MenuItemHandler);
			// 
			// menuItemPrjSettings
			// 
			this.menuItemPrjSettings.Enabled = ((bool)(resources.GetObject("menuItemPrjSettings.Enabled")));
			this.menuItemPrjSettings.Index = 3;
			this.menuItemPrjSettings.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemPrjSettings.Shortcut")));
			this.menuItemPrjSettings.ShowShortcut = ((bool)(resources.GetObject("menuItemPrjSettings.ShowShortcut")));
			this.menuItemPrjSettings.Text = resources.GetString("menuItemPrjSettings.Text");
			this.menuItemPrjSettings.Visible = ((bool)(resources.GetObject("menuItemPrjSettings.Visible")));
			this.menuItemPrjSettings.Click += new System.EventHandler(this.MenuItemHandler);
			// 
			// menuItemBuild
			// 
			this.menuItemBuild.Enabled = ((bool)(resources.GetObject("menuItemBuild.Enabled")));
			this.menuItemBuild.Index = 3;
			this.menuItemBuild.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.menuItemBBuild,
																						  this.menuItemRebuild,
																						  this.menuItemBldSoln,
																						  this.menuItemDebug,
																						  this.menuItemRun,
																						  this.menuItemDownLoad});
			this.menuItemBuild.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemBuild.Shortcut")));
			this.menuItemBuild.ShowShortcut = ((bool)(resources.GetObject("menuItemBuild.ShowShortcut")));
			this.menuItemBuild.Text = resources.GetString("menuItemBuild.Text");
			this.menuItemBuild.Visible = ((bool)(resources.GetObject("menuItemBuild.Visible")));
			this.menuItemBuild.Popup += new System.EventHandler(this.menuItemBuild_Popup);
			// 
			// menuItemBBuild
			// 
			this.menuItemBBuild.Enabled = ((bool)(resources.GetObject("menuItemBBuild.Enabled")));
			this.menuItemBBuild.Index = 0;
			this.menuItemBBuild.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemBBuild.Shortcut")));
			this.menuItemBBuild.ShowShortcut = ((bool)(resources.GetObject("menuItemBBuild.ShowShortcut")));
			this.menuItemBBuild.Text = resources.GetString("menuItemBBuild.Text");
			this.menuItemBBuild.Visible = ((bool)(resources.GetObject("menuItemBBuild.Visible")));
			this.menuItemBBuild.Click += new System.EventHandler(this.MenuItemHandler);
			// 
			// menuItemRebuild
			// 
			this.menuItemRebuild.Enabled = ((bool)(resources.GetObject("menuItemRebuild.Enabled")));
			this.menuItemRebuild.Index = 1;
			this.menuItemRebuild.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemRebuild.Shortcut")));
			this.menuItemRebuild.ShowShortcut = ((bool)(resources.GetObject("menuItemRebuild.ShowShortcut")));
			this.menuItemRebuild.Text = resources.GetString("menuItemRebuild.Text");
			this.menuItemRebuild.Visible = ((bool)(resources.GetObject("menuItemRebuild.Visible")));
			this.menuItemRebuild.Click += new System.EventHandler(this.MenuItemHandler);
			// 
			// menuItemBldSoln
			// 
			this.menuItemBldSoln.Enabled = ((bool)(resources.GetObject("menuItemBldSoln.Enabled")));
			this.menuItemBldSoln.Index = 2;
			this.menuItemBldSoln.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemBldSoln.Shortcut")));
			this.menuItemBldSoln.ShowShortcut = ((bool)(resources.GetObject("menuItemBldSoln.ShowShortcut")));
			this.menuItemBldSoln.Text = resources.GetString("menuItemBldSoln.Text");
			this.menuItemBldSoln.Visible = ((bool)(resources.GetObject("menuItemBldSoln.Visible")));
			this.menuItemBldSoln.Click += new System.EventHandler(this.MenuItemHandler);
			// 
			// menuItemDebug
			// 
			this.menuItemDebug.Enabled = ((bool)(resources.GetObject("menuItemDebug.Enabled")));
			this.menuItemDebug.Index = 3;
			this.menuItemDebug.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemDebug.Shortcut")));
			this.menuItemDebug.ShowShortcut = ((bool)(resources.GetObject("menuItemDebug.ShowShortcut")));
			this.menuItemDebug.Text = resources.GetString("menuItemDebug.Text");
			this.menuItemDebug.Visible = ((bool)(resources.GetObject("menuItemDebug.Visible")));
			this.menuItemDebug.Click += new System.EventHandler(this.MenuItemHandler);
			// 
			// menuItemRun
			// 
			this.menuItemRun.Enabled = ((bool)(resources.GetObject("menuItemRun.Enabled")));
			this.menuItemRun.Index = 4;
			this.menuItemRun.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemRun.Shortcut")));
			this.menuItemRun.ShowShortcut = ((bool)(resources.GetObject("menuItemRun.ShowShortcut")));
			this.menuItemRun.Text = resources.GetString("menuItemRun.Text");
			this.menuItemRun.Visible = ((bool)(resources.GetObject("menuItemRun.Visible")));
			this.menuItemRun.Click += new System.EventHandler(this.MenuItemHandler);
			// 
			// menuItemDownLoad
			// 
			this.menuItemDownLoad.Enabled = ((bool)(resources.GetObject("menuItemDownLoad.Enabled")));
			this.menuItemDownLoad.Index = 5;
			this.menuItemDownLoad.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemDownLoad.Shortcut")));
			this.menuItemDownLoad.ShowShortcut = ((bool)(resources.GetObject("menuItemDownLoad.ShowShortcut")));
			this.menuItemDownLoad.Text = resources.GetString("menuItemDownLoad.Text");
			this.menuItemDownLoad.Visible = ((bool)(resources.GetObject("menuItemDownLoad.Visible")));
			this.menuItemDownLoad.Click += new System.EventHandler(this.MenuItemHandler);
			// 
			// menuItemHelp
			// 
			this.menuItemHelp.Enabled = ((bool)(resources.GetObject("menuItemHelp.Enabled")));
			this.menuItemHelp.Index = 4;
			this.menuItemHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuItem5});
			this.menuItemHelp.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemHelp.Shortcut")));
			this.menuItemHelp.ShowShortcut = ((bool)(resources.GetObject("menuItemHelp.ShowShortcut")));
			this.menuItemHelp.Text = resources.GetString("menuItemHelp.Text");
			this.menuItemHelp.Visible = ((bool)(resources.GetObject("menuItemHelp.Visible")));
			this.menuItemHelp.Click += new System.EventHandler(this.HelpMenuHandler);
			// 
			// menuItem5
			// 
			this.menuItem5.Enabled = ((bool)(resources.GetObject("menuItem5.Enabled")));
			this.menuItem5.Index = 0;
			this.menuItem5.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem5.Shortcut")));
			this.menuItem5.ShowShortcut = ((bool)(resources.GetObject("menuItem5.ShowShortcut")));
			this.menuItem5.Text = resources.GetString("menuItem5.Text");
			this.menuItem5.Visible = ((bool)(resources.GetObject("menuItem5.Visible")));
			this.menuItem5.Click += new System.EventHandler(this.UserManual_Help);
			// 
			// menuItem3
			// 
			this.menuItem3.Enabled = ((bool)(resources.GetObject("menuItem3.Enabled")));
			this.menuItem3.Index = 5;
			this.menuItem3.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItemAbout});
			this.menuItem3.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem3.Shortcut")));
			this.menuItem3.ShowShortcut = ((bool)(resources.GetObject("menuItem3.ShowShortcut")));
			this.menuItem3.Text = resources.GetString("menuItem3.Text");
			this.menuItem3.Visible = ((bool)(resources.GetObject("menuItem3.Visible")));
			// 
			// menuItemAbout
			// 
			this.menuItemAbout.Enabled = ((bool)(resources.GetObject("menuItemAbout.Enabled")));
			this.menuItemAbout.Index = 0;
			this.menuItemAbout.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemAbout.Shortcut")));
			this.menuItemAbout.ShowShortcut = ((bool)(resources.GetObject("menuItemAbout.ShowShortcut")));
			this.menuItemAbout.Text = resources.GetString("menuItemAbout.Text");
			this.menuItemAbout.Visible = ((bool)(resources.GetObject("menuItemAbout.Visible")));
			this.menuItemAbout.Click += new System.EventHandler(this.MenuItemHandler);
			// 
			// toolBarIDE
			// 
			this.toolBarIDE.AccessibleDescription = ((string)(resources.GetObject("toolBarIDE.AccessibleDescription")));
			this.toolBarIDE.AccessibleName = ((string)(resources.GetObject("toolBarIDE.AccessibleName")));
			this.toolBarIDE.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("toolBarIDE.Anchor")));
			this.toolBarIDE.Appearance = ((System.Windows.Forms.ToolBarAppearance)(resources.GetObject("toolBarIDE.Appearance")));
			this.toolBarIDE.AutoSize = ((bool)(resources.GetObject("toolBarIDE.AutoSize")));
			this.toolBarIDE.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("toolBarIDE.BackgroundImage")));
			this.toolBarIDE.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						  this.tbButtonNew,
																						  this.tbButtonOpen,
																						  this.tbButtonSave,
																						  this.tbButtonSep,
																						  this.tbButtonBuild,
																						  this.tButtonBldSoln,
																						  this.tbButtonRebuild,
																						  this.tbButtonDebug,
																						  this.tbButtonPrjOptions});
			this.toolBarIDE.ButtonSize = ((System.Drawing.Size)(resources.GetObject("toolBarIDE.ButtonSize")));
			this.toolBarIDE.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("toolBarIDE.Dock")));
			this.toolBarIDE.DropDownArrows = ((bool)(resources.GetObject("toolBarIDE.DropDownArrows")));
			this.toolBarIDE.Enabled = ((bool)(resources.GetObject("toolBarIDE.Enabled")));
			this.toolBarIDE.Font = ((System.Drawing.Font)(resources.GetObject("toolBarIDE.Font")));
			this.toolBarIDE.ImageList = this.imageListIDE;
			this.toolBarIDE.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("toolBarIDE.ImeMode")));
			this.toolBarIDE.Location = ((System.Drawing.Point)(resources.GetObject("toolBarIDE.Location")));
			this.toolBarIDE.Name = "toolBarIDE";
			this.toolBarIDE.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("toolBarIDE.RightToLeft")));
			this.toolBarIDE.ShowToolTips = ((bool)(resources.GetObject("toolBarIDE.ShowToolTips")));
			this.toolBarIDE.Size = ((System.Drawing.Size)(resources.GetObject("toolBarIDE.Size")));
			this.toolBarIDE.TabIndex = ((int)(resources.GetObject("toolBarIDE.TabIndex")));
			this.toolBarIDE.TextAlign = ((System.Windows.Forms.ToolBarTextAlign)(resources.GetObject("toolBarIDE.TextAlign")));
			this.toolBarIDE.Visible = ((bool)(resources.GetObject("toolBarIDE.Visible")));
			this.toolBarIDE.Wrappable = ((bool)(resources.GetObject("toolBarIDE.Wrappable")));
			this.toolBarIDE.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarIDE_ButtonClick);
			// 
			// tbButtonNew
			// 
			this.tbButtonNew.Enabled = ((bool)(resources.GetObject("tbButtonNew.Enabled")));
			this.tbButtonNew.ImageIndex = ((int)(resources.GetObject("tbButtonNew.ImageIndex")));
			this.tbButtonNew.Text = resources.GetString("tbButtonNew.Text");
			this.tbButtonNew.ToolTipText = resources.GetString("tbButtonNew.ToolTipText");
			this.tbButtonNew.Visible = ((bool)(resources.GetObject("tbButtonNew.Visible")));
			// 
			// tbButtonOpen
			// 
			this.tbButtonOpen.Enabled = ((bool)(resources.GetObject("tbButtonOpen.Enabled")));
			this.tbButtonOpen.ImageIndex = ((int)(resources.GetObject("tbButtonOpen.ImageIndex")));
			this.tbButtonOpen.Text = resources.GetString("tbButtonOpen.Text");
			this.tbButtonOpen.ToolTipText = resources.GetString("tbButtonOpen.ToolTipText");
			this.tbButtonOpen.Visible = ((bool)(resources.GetObject("tbButtonOpen.Visible")));
			// 
			// tbButtonSave
			// 
			this.tbButtonSave.Enabled = ((bool)(resources.GetObject("tbButtonSave.Enabled")));
			this.tbButtonSave.ImageIndex = ((int)(resources.GetObject("tbButtonSave.ImageIndex")));
			this.tbButtonSave.Text = resources.GetString("tbButtonSave.Text");
			this.tbButtonSave.ToolTipText = resources.GetString("tbButtonSave.ToolTipText");
			this.tbButtonSave.Visible = ((bool)(resources.GetObject("tbButtonSave.Visible")));
			// 
			// tbButtonSep
			// 
			this.tbButtonSep.Enabled = ((bool)(resources.GetObject("tbButtonSep.Enabled")));
			this.tbButtonSep.ImageIndex = ((int)(resources.GetObject("tbButtonSep.ImageIndex")));
			this.tbButtonSep.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.tbButtonSep.Text = resources.GetString("tbButtonSep.Text");
			this.tbButtonSep.ToolTipText = resources.GetString("tbButtonSep.ToolTipText");
			this.tbButtonSep.Visible = ((bool)(resources.GetObject("tbButtonSep.Visible")));
			// 
			// tbButtonBuild
			// 
			this.tbButtonBuild.Enabled = ((bool)(resources.GetObject("tbButtonBuild.Enabled")));
			this.tbButtonBuild.ImageIndex = ((int)(resources.GetObject("tbButtonBuild.ImageIndex")));
			this.tbButtonBuild.Text = resources.GetString("tbButtonBuild.Text");
			this.tbButtonBuild.ToolTipText = resources.GetString("tbButtonBuild.ToolTipText");
			this.tbButtonBuild.Visible = ((bool)(resources.GetObject("tbButtonBuild.Visible")));
			// 
			// tButtonBldSoln
			// 
			this.tButtonBldSoln.Enabled = ((bool)(resources.GetObject("tButtonBldSoln.Enabled")));
			this.tButtonBldSoln.ImageIndex = ((int)(resources.GetObject("tButtonBldSoln.ImageIndex")));
			this.tButtonBldSoln.Text = resources.GetString("tButtonBldSoln.Text");
			this.tButtonBldSoln.ToolTipText = resources.GetString("tButtonBldSoln.ToolTipText");
			this.tButtonBldSoln.Visible = ((bool)(resources.GetObject("tButtonBldSoln.Visible")));
			// 
			// tbButtonRebuild
			// 
			this.tbButtonRebuild.Enabled = ((bool)(resources.GetObject("tbButtonRebuild.Enabled")));
			this.tbButtonRebuild.ImageIndex = ((int)(resources.GetObject("tbButtonRebuild.ImageIndex")));
			this.tbButtonRebuild.Text = resources.GetString("tbButtonRebuild.Text");
			this.tbButtonRebuild.ToolTipText = resources.GetString("tbButtonRebuild.ToolTipText");
			this.tbButtonRebuild.Visible = ((bool)(resources.GetObject("tbButtonRebuild.Visible")));
			// 
			// tbButtonDebug
			// 
			this.tbButtonDebug.Enabled = ((bool)(resources.GetObject("tbButtonDebug.Enabled")));
			this.tbButtonDebug.ImageIndex = ((int)(resources.GetObject("tbButtonDebug.ImageIndex")));
			this.tbButtonDebug.Text = resources.GetString("tbButtonDebug.Text");
			this.tbButtonDebug.ToolTipText = resources.GetString("tbButtonDebug.ToolTipText");
			this.tbButtonDebug.Visible = ((bool)(resources.GetObject("tbButtonDebug.Visible")));
			// 
			// tbButtonPrjOptions
			// 
			this.tbButtonPrjOptions.Enabled = ((bool)(resources.GetObject("tbButtonPrjOptions.Enabled")));
			this.tbButtonPrjOptions.ImageIndex = ((int)(resources.GetObject("tbButtonPrjOptions.ImageIndex")));
			this.tbButtonPrjOptions.Text = resources.GetString("tbButtonPrjOptions.Text");
			this.tbButtonPrjOptions.ToolTipText = resources.GetString("tbButtonPrjOptions.ToolTipText");
			this.tbButtonPrjOptions.Visible = ((bool)(resources.GetObject("tbButtonPrjOptions.Visible")));
			// 
			// imageListIDE
			// 
			this.imageListIDE.ImageSize = ((System.Drawing.Size)(resources.GetObject("imageListIDE.ImageSize")));
			this.imageListIDE.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListIDE.ImageStream")));
			this.imageListIDE.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// toolBarButtonSave
			// 
			this.toolBarButtonSave.Enabled = ((bool)(resources.GetObject("toolBarButtonSave.Enabled")));
			this.toolBarButtonSave.ImageIndex = ((int)(resources.GetObject("toolBarButtonSave.ImageIndex")));
			this.toolBarButtonSave.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.toolBarButtonSave.Text = resources.GetString("toolBarButtonSave.Text");
			this.toolBarButtonSave.ToolTipText = resources.GetString("toolBarButtonSave.ToolTipText");
			this.toolBarButtonSave.Visible = ((bool)(resources.GetObject("toolBarButtonSave.Visible")));
			// 
			// propertyGrid1
			// 
			this.propertyGrid1.AccessibleDescription = ((string)(resources.GetObject("propertyGrid1.AccessibleDescription")));
			this.propertyGrid1.AccessibleName = ((string)(resources.GetObject("propertyGrid1.AccessibleName")));
			this.propertyGrid1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("propertyGrid1.Anchor")));
			this.propertyGrid1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("propertyGrid1.BackgroundImage")));
			this.propertyGrid1.CommandsVisibleIfAvailable = true;
			this.propertyGrid1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("propertyGrid1.Dock")));
			this.propertyGrid1.Enabled = ((bool)(resources.GetObject("propertyGrid1.Enabled")));
			this.propertyGrid1.Font = ((System.Drawing.Font)(resources.GetObject("propertyGrid1.Font")));
			this.propertyGrid1.HelpVisible = ((bool)(resources.GetObject("propertyGrid1.HelpVisible")));
			this.propertyGrid1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("propertyGrid1.ImeMode")));
			this.propertyGrid1.LargeButtons = false;
			this.propertyGrid1.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.propertyGrid1.Location = ((System.Drawing.Point)(resources.GetObject("propertyGrid1.Location")));
			this.propertyGrid1.Name = "propertyGrid1";
			this.propertyGrid1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("propertyGrid1.RightToLeft")));
			this.propertyGrid1.Size = ((System.Drawing.Size)(resources.GetObject("propertyGrid1.Size")));
			this.propertyGrid1.TabIndex = ((int)(resources.GetObject("propertyGrid1.TabIndex")));
			this.propertyGrid1.Text = resources.GetString("propertyGrid1.Text");
			this.propertyGrid1.ViewBackColor = System.Drawing.SystemColors.Window;
			this.propertyGrid1.ViewForeColor = System.Drawing.SystemColors.WindowText;
			this.propertyGrid1.Visible = ((bool)(resources.GetObject("propertyGrid1.Visible")));
			// 
			// contextMenuIDE
			// 
			this.contextMenuIDE.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("contextMenuIDE.RightToLeft")));
			// 
			// panelCompilerMsg
			// 
			this.panelCompilerMsg.AccessibleDescription = ((string)(resources.GetObject("panelCompilerMsg.AccessibleDescription")));
			this.panelCompilerMsg.AccessibleName = ((string)(resources.GetObject("panelCompilerMsg.AccessibleName")));
			this.panelCompilerMsg.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelCompilerMsg.Anchor")));
			this.panelCompilerMsg.AutoScroll = ((bool)(resources.GetObject("panelCompilerMsg.AutoScroll")));
			this.panelCompilerMsg.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelCompilerMsg.AutoScrollMargin")));
			this.panelCompilerMsg.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelCompilerMsg.AutoScrollMinSize")));
			this.panelCompilerMsg.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelCompilerMsg.BackgroundImage")));
			this.panelCompilerMsg.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelCompilerMsg.Dock")));
			this.panelCompilerMsg.Enabled = ((bool)(resources.GetObject("panelCompilerMsg.Enabled")));
			this.panelCompilerMsg.Font = ((System.Drawing.Font)(resources.GetObject("panelCompilerMsg.Font")));
			this.panelCompilerMsg.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelCompilerMsg.ImeMode")));
			this.panelCompilerMsg.Location = ((System.Drawing.Point)(resources.GetObject("panelCompilerMsg.Location")));
			this.panelCompilerMsg.Name = "panelCompilerMsg";
			this.panelCompilerMsg.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelCompilerMsg.RightToLeft")));
			this.panelCompilerMsg.Size = ((System.Drawing.Size)(resources.GetObject("panelCompilerMsg.Size")));
			this.panelCompilerMsg.TabIndex = ((int)(resources.GetObject("panelCompilerMsg.TabIndex")));
			this.panelCompilerMsg.Text = resources.GetString("panelCompilerMsg.Text");
			this.panelCompilerMsg.Visible = ((bool)(resources.GetObject("panelCompilerMsg.Visible")));
			// 
			// splitterCompilrMsg
			// 
			this.splitterCompilrMsg.AccessibleDescription = ((string)(resources.GetObject("splitterCompilrMsg.AccessibleDescription")));
			this.splitterCompilrMsg.AccessibleName = ((string)(resources.GetObject("splitterCompilrMsg.AccessibleName")));
			this.splitterCompilrMsg.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("splitterCompilrMsg.Anchor")));
			this.splitterCompilrMsg.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("splitterCompilrMsg.BackgroundImage")));
			this.splitterCompilrMsg.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("splitterCompilrMsg.Dock")));
			this.splitterCompilrMsg.Enabled = ((bool)(resources.GetObject("splitterCompilrMsg.Enabled")));
			this.splitterCompilrMsg.Font = ((System.Drawing.Font)(resources.GetObject("splitterCompilrMsg.Font")));
			this.splitterCompilrMsg.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("splitterCompilrMsg.ImeMode")));
			this.splitterCompilrMsg.Location = ((System.Drawing.Point)(resources.GetObject("splitterCompilrMsg.Location")));
			this.splitterCompilrMsg.MinExtra = ((int)(resources.GetObject("splitterCompilrMsg.MinExtra")));
			this.splitterCompilrMsg.MinSize = ((int)(resources.GetObject("splitterCompilrMsg.MinSize")));
			this.splitterCompilrMsg.Name = "splitterCompilrMsg";
			this.splitterCompilrMsg.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("splitterCompilrMsg.RightToLeft")));
			this.splitterCompilrMsg.Size = ((System.Drawing.Size)(resources.GetObject("splitterCompilrMsg.Size")));
			this.splitterCompilrMsg.TabIndex = ((int)(resources.GetObject("splitterCompilrMsg.TabIndex")));
			this.splitterCompilrMsg.TabStop = false;
			this.splitterCompilrMsg.Visible = ((bool)(resources.GetObject("splitterCompilrMsg.Visible")));
			// 
			// panelTreeView
			// 
			this.panelTreeView.AccessibleDescription = ((string)(resources.GetObject("panelTreeView.AccessibleDescription")));
			this.panelTreeView.AccessibleName = ((string)(resources.GetObject("panelTreeView.AccessibleName")));
			this.panelTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelTreeView.Anchor")));
			this.panelTreeView.AutoScroll = ((bool)(resources.GetObject("panelTreeView.AutoScroll")));
			this.panelTreeView.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelTreeView.AutoScrollMargin")));
			this.panelTreeView.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelTreeView.AutoScrollMinSize")));
			this.panelTreeView.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelTreeView.BackgroundImage")));
			this.panelTreeView.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelTreeView.Dock")));
			this.panelTreeView.Enabled = ((bool)(resources.GetObject("panelTreeView.Enabled")));
			this.panelTreeView.Font = ((System.Drawing.Font)(resources.GetObject("panelTreeView.Font")));
			this.panelTreeView.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelTreeView.ImeMode")));
			this.panelTreeView.Location = ((System.Drawing.Point)(resources.GetObject("panelTreeView.Location")));
			this.panelTreeView.Name = "panelTreeView";
			this.panelTreeView.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelTreeView.RightToLeft")));
			this.panelTreeView.Size = ((System.Drawing.Size)(resources.GetObject("panelTreeView.Size")));
			this.panelTreeView.TabIndex = ((int)(resources.GetObject("panelTreeView.TabIndex")));
			this.panelTreeView.Text = resources.GetString("panelTreeView.Text");
			this.panelTreeView.Visible = ((bool)(resources.GetObject("panelTreeView.Visible")));
			// 
			// splitterTreeView
			// 
			this.splitterTreeView.AccessibleDescription = ((string)(resources.GetObject("splitterTreeView.AccessibleDescription")));
			this.splitterTreeView.AccessibleName = ((string)(resources.GetObject("splitterTreeView.AccessibleName")));
			this.splitterTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("splitterTreeView.Anchor")));
			this.splitterTreeView.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("splitterTreeView.BackgroundImage")));
			this.splitterTreeView.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("splitterTreeView.Dock")));
			this.splitterTreeView.Enabled = ((bool)(resources.GetObject("splitterTreeView.Enabled")));
			this.splitterTreeView.Font = ((System.Drawing.Font)(resources.GetObject("splitterTreeView.Font")));
			this.splitterTreeView.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("splitterTreeView.ImeMode")));
			this.splitterTreeView.Location = ((System.Drawing.Point)(resources.GetObject("splitterTreeView.Location")));
			this.splitterTreeView.MinExtra = ((int)(resources.GetObject("splitterTreeView.MinExtra")));
			this.splitterTreeView.MinSize = ((int)(resources.GetObject("splitterTreeView.MinSize")));
			this.splitterTreeView.Name = "splitterTreeView";
			this.splitterTreeView.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("splitterTreeView.RightToLeft")));
			this.splitterTreeView.Size = ((System.Drawing.Size)(resources.GetObject("splitterTreeView.Size")));
			this.splitterTreeView.TabIndex = ((int)(resources.GetObject("splitterTreeView.TabIndex")));
			this.splitterTreeView.TabStop = false;
			this.splitterTreeView.Visible = ((bool)(resources.GetObject("splitterTreeView.Visible")));
			// 
			// frmMainMDI
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.splitterTreeView);
			this.Controls.Add(this.panelTreeView);
			this.Controls.Add(this.splitterCompilrMsg);
			this.Controls.Add(this.panelCompilerMsg);
			this.Controls.Add(this.toolBarIDE);
			this.Controls.Add(this.statusBarIDE);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.IsMdiContainer = true;
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.Menu = this.mainMenuIDE;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "frmMainMDI";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmMainMDI_Closing);
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel2)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main(string[] argv )
		{	
			// With an argument, argv[0] is taken as the workspace path and opened by the path
			// constructor; the size and point passed with it are fixed values.
			if(argv.Length==0)
				instance=new frmMainMDI();
			else
				instance=new frmMainMDI(argv[0],new Size(23,23),new Point(23));
			// Runs the message loop until this form closes or Application.Exit is called from the
			// Exit menu.
			Application.Run(instance);
		}

		#region Create Or Open or Close WorkSpace
		/// <summary>
		/// Creates an empty workspace file chosen in a save dialog, closing any open workspace
		/// first once the user agrees.
		/// </summary>
		public void NewWorkSpace()
		{
			// A non-empty WorkSpacePath means a workspace is open; answering No leaves that
			// workspace and its dpt watcher untouched.
			if(IDEWorkSpace.SingleInstance.WorkSpacePath!=String.Empty)
			{
				DialogResult result=MessageBox.Show("Do you want close the current workspace ?","Mini IDE",MessageBoxButtons.YesNo,MessageBoxIcon.Question);
				if(result==DialogResult.No)
					return;
				// A dpt workspace being closed is no longer watched, so a write to its dpt does
				// not reload over the new one.
				if(dptWatcher!=null)
					dptWatcher.Changed -= new FileSystemEventHandler(this.dptWatcher_Changed);
				if(dptFileTimer!=null)
					dptFileTimer.Stop();
				// Closing saves the old workspace and its window layout before the new one is
				// created; if the save dialog is then cancelled, no workspace remains open.
				CloseWorksSpace();
			}
			String projectName=String.Empty;
			SaveFileDialog newWorkSpaceWindow=new SaveFileDialog();
			// Set the file dialog title.
			newWorkSpaceWindow.Title="New WorkSpace";
			// Set the file type filter.
			newWorkSpaceWindow.Filter="Work Space file (*.dws)|*.dws";
			newWorkSpaceWindow.FilterIndex=1;
			// Set whether the dialog should restore the current directory
			// to it's original value.
			newWorkSpaceWindow.RestoreDirectory=true;
			// Show the dialog as a modal dialog box.
			if (newWorkSpaceWindow.ShowDialog()==DialogResult.OK)
			{
				try
				{
					Common.GetFileNameAndPath(newWorkSpaceWindow.FileName,out projectName,false);
					// The new workspace is written to disk right away, so the .dws exists even
					// before any project is added.
					CreateNewWorkSpace(newWorkSpaceWindow.FileName,projectName);
					IDEWorkSpace.SingleInstance.SaveWorkSpace();
				}
				catch(Exception exc)
				{
					// Failures only reach the message pane; if SaveWorkSpace threw, the tree
					// already shows the new workspace node.
					instance.compilerLog.LogMessage(exc.Message,true);
				}
			}
		}
		/// <summary>
		/// Creates the workspace in IDEWorkSpace, shows its root node and enables the workspace
		/// menus. NewWorkSpace uses it directly, and the .dpt paths use it before adding their
		/// project.
		/// </summary>
		private void CreateNewWorkSpace(string paraFilePath,string paraFilename)
		{
			IDEWorkSpace.SingleInstance.NewWorkSpace(paraFilename,paraFilePath);
			tree.AddWorkSpaceNode(paraFilename);
			UpdateMenuAfterWorkSpace();			
		}
		/// <summary>
		/// Opens a .dws, or builds a workspace from a .dpt project description. The previous dpt
		/// watcher is not detached here; MenuItemHandler does that before calling.
		/// </summary>
		public void OpenWorkSpace()
		{
			if(IDEWorkSpace.SingleInstance.WorkSpacePath!=String.Empty)
			{
				DialogResult result=MessageBox.Show("Do you want close the current workspace ?","Mini IDE",MessageBoxButtons.YesNo,MessageBoxIcon.Question);
				if(result==DialogResult.No)
					return;
				CloseWorksSpace();
			}
			String projectName=String.Empty;
			OpenFileDialog openWorkSpaceWindow=new OpenFileDialog();
			// Set the file dialog title.
			openWorkSpaceWindow.Title="Open Workspace";
			// Set the file type filter.
			openWorkSpaceWindow.Filter="Work Space file (*.dws)|*.dws|Welvavel Project file (*.dpt)|*.dpt";
			openWorkSpaceWindow.FilterIndex=1;
			// Set whether the dialog should restore the current directory
			// to it's original value.
		   openWorkSpaceWindow.RestoreDirectory=true;
			// Show the dialog as a modal dialog box.
			if (openWorkSpaceWindow.ShowDialog()==DialogResult.OK)
			{
				try
				{
					this.Cursor = Cursors.WaitCursor;
					// Old messages are cleared so the pane shows only errors from this load.
					compilerLog.ClearMessages();
					IDEWorkSpace workspace=IDEWorkSpace.SingleInstance;
					Common.GetFileNameAndPath(openWorkSpaceWindow.FileName,out projectName,false);
					// The extension picks the loader: for .dws the projects are read by
					// OpenExistingWorkSpace, for .dpt one project is built by ReadFileInfoFromDpt.
					if(Path.GetExtension(openWorkSpaceWindow.FileName)==".dws")
					{
						workspace.OpenExistingWorkSpace(projectName,openWorkSpaceWindow.FileName);
					}
					else if(Path.GetExtension(openWorkSpaceWindow.FileName)==".dpt")
					{
						// Kept for dptFileTimer_Tick, which rebuilds the workspace from this same
						// path on reload.
						dptFileName = openWorkSpaceWindow.FileName;
						// Create a new work space with the same name as the dpt file
						string wsPath = Path.GetDirectoryName(openWorkSpaceWindow.FileName) + 
							Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(openWorkSpaceWindow.FileName) + ".dws";
						// A .dws named after the .dpt is created beside it, so C:\proj\board.dpt
						// gives C:\proj\board.dws. ReadFileInfoFromDpt then adds the single
						// project to it.
						this.CreateNewWorkSpace(wsPath, Path.GetFileNameWithoutExtension(projectName));
						this.ReadFileInfoFromDpt(openWorkSpaceWindow.FileName);

						// monitor for changes to the dpt project file; the one of an earlier dpt is
						// released first
						if(dptWatcher!=null)
							dptWatcher.Dispose();
						if(dptFileTimer!=null)
							dptFileTimer.Dispose();
						dptWatcher = new FileSystemWatcher();
						// Changed is raised on the form's thread, where the timer and its flag live.
						dptWatcher.SynchronizingObject = this;
						// Only last-write changes to this one file in its folder raise Changed.
						dptWatcher.NotifyFilter = NotifyFilters.LastWrite;
						dptWatcher.Path = Path.GetDirectoryName(openWorkSpaceWindow.FileName);
						dptWatcher.Filter = Path.GetFileName(openWorkSpaceWindow.FileName);
						dptWatcher.EnableRaisingEvents = true;

						// We want an event to be triggered when the dpt file is changed
						dptWatcher.Changed += new FileSystemEventHandler(this.dptWatcher_Changed);
						dptFileTimer = new Timer();
						// One second is the window in which repeated writes are merged into one
						// prompt; see dptFileTimer_Tick.
						dptFileTimer.Interval = 1000;
						//create a timer for notification when a dpt file is changed and to run in Forms' thread
						dptFileTimer.Start();
					}
			
					// Runs for both file kinds once the projects are in IDEWorkSpace; the cursor
					// is reset by hand on each exit path because there is no finally block.
					FrameWsTree(projectName);
					this.Cursor = Cursors.Arrow;
				}
				catch(NotSupported exc)
				{
					// Thrown by ReadFileInfoFromDpt for a device or compiler with no XML
					// description. Watching stops and the half-built workspace is closed before
					// the message is shown.
					if(dptWatcher!=null)
					{
						dptWatcher.Changed -= new FileSystemEventHandler(this.dptWatcher_Changed);
					}
					if(dptFileTimer!=null)
					{
						dptFileTimer.Stop();
					}
					CloseWorksSpace();
					this.Cursor = Cursors.Arrow;
					MessageBox.Show(exc.message,"Mini IDE");
				}
				catch(Exception exc)
				{
					// Other failures are only logged; whatever was already loaded stays open, and
					// the tree is not rebuilt if the failure came before FrameWsTree.
					instance.compilerLog.LogMessage(exc.Message,true);
					this.Cursor = Cursors.Arrow;
				}
			}
		}
		/// <summary>
		/// Rebuilds the whole tree from IDEWorkSpace: the root node, one node per project with its
		/// directories and files, then the menus. Both open paths and the dpt reload use it.
		/// </summary>
		private void FrameWsTree(string paraWsName)
		{
			IDEWorkSpace workspace=IDEWorkSpace.SingleInstance;
			tree.AddWorkSpaceNode(paraWsName);
			for(short projectCount=0;projectCount<workspace.ProjectCount;projectCount++)
			{
				IDEProject project=workspace.ProjectInstance(projectCount);
				IDEFileManager prjmgr=project.fileManager;
				// The tree calls take CurrentProjectIndex as the project's tree index, so it
				// follows the loop, as in the path constructor.
				workspace.CurrentProjectIndex=projectCount;
				// The active project gets argument 0 and is marked active; the others get 1.
				if(project.bActiveProj)
				{
					tree.AddProjectNode(project.ProjectName,TreeRootNode,0);
					tree.SetActiveProject(workspace.CurrentProjectIndex);
				}
				else
				{
					tree.AddProjectNode(project.ProjectName,TreeRootNode,1);
				}
				// Directory nodes are added in file-manager order so that dirIndex also addresses
				// them in the tree.
				for(short dirIndex=0;dirIndex<prjmgr.DirectoryCount;dirIndex++)
				{
					tree.AddDirectoryNode(prjmgr.GetDirectoryName(dirIndex),workspace.CurrentProjectIndex);
					for(short fileIndex=0;fileIndex<prjmgr.FileCount(dirIndex);fileIndex++)
					{
						tree.AddFileNode(prjmgr.GetFileName(dirIndex,fileIndex),workspace.CurrentProjectIndex,dirIndex);
					}
				}
			}
			// Reset to 0 because the loop left it on the last project.
			workspace.CurrentProjectIndex=0;
			UpdateMenuAfterWorkSpace();
		}

		#endregion
		#region Add Or Remove Projects
		/// <summary>
		/// Asks for a name, directory, compiler and target, creates the project, saves it and the
		/// workspace, then adds its nodes.
		/// </summary>
		public void AddNewProject()
		{
			String newProjectName,newProjectPath;
			newProjectName=newProjectPath=String.Empty;
			frmNewProjectDlg frmNewProject=new frmNewProjectDlg();
			frmNewProject.ShowDialog();
			// isCancelled is checked instead of a dialog result; when it is set, nothing is
			// created.
			if(!frmNewProject.isCancelled)
			{
				try
				{
					IDEWorkSpace workspace=IDEWorkSpace.SingleInstance;
					newProjectName=frmNewProject.ProjectName;
					// The project file path is directory + separator + name + .dpr, so C:\work and
					// motor give C:\work\motor.dpr.
					newProjectPath=frmNewProject.ProjectDirectory+Path.DirectorySeparatorChar+newProjectName+".dpr";
					IDEWorkSpace.SingleInstance.AddNewProject(newProjectName,newProjectPath,
						frmNewProject.CompilerName,frmNewProject.TargetName);
					// The project at CurrentProjectIndex is taken to be the one just added.
					IDEProject project=workspace.ProjectInstance(workspace.CurrentProjectIndex);
					// Project and workspace are both saved before the tree is touched, so the
					// files already list the project even if a later tree call fails.
					project.SaveProject();
                    IDEWorkSpace.SingleInstance.SaveWorkSpace();
					// The first project in a workspace is added with argument 0; later ones get 1,
					// and SetActiveProject below marks the new one active in either case.
					if(workspace.ProjectCount==1)
					{
						tree.AddProjectNode(project.ProjectName,TreeRootNode,0);
					}
					else
					{
						tree.AddProjectNode(project.ProjectName,TreeRootNode,1);
					}
					// These three directory nodes are created in a fixed order, while the file
					// nodes below are placed by the file manager's directory index, which assumes
					// the file manager uses the same order.
					tree.AddDirectoryNode("Header Files",workspace.CurrentProjectIndex);
					tree.AddDirectoryNode("Source Files",workspace.CurrentProjectIndex);
					tree.AddDirectoryNode("Resource Files",workspace.CurrentProjectIndex);
					for(short dirCount=0;dirCount<project.fileManager.DirectoryCount;dirCount++)
					{
						for(short fileCount=0;fileCount<project.fileManager.FileCount(dirCount);fileCount++)
						{
							tree.AddFileNode(project.fileManager.GetFileName(dirCount,fileCount),workspace.CurrentProjectIndex,dirCount);
						}
					}
					tree.SetActiveProject(workspace.CurrentProjectIndex);
					UpdateMenuAfterWorkSpace();
				}
				catch(Exception exc)
				{
					instance.compilerLog.LogMessage(exc.Message,true);
				}
			}
		}
		/// <summary>
		/// Adds an existing .dpr chosen by the user; a project already in the workspace is ignored
		/// without any message.
		/// </summary>
		public void AddExistingProject()
		{
			String projectName;
			OpenFileDialog existingProjectDlg=new OpenFileDialog();
			// Set the file dialog title.
			existingProjectDlg.Title="Open Project";
			// Set the file type filter.
			existingProjectDlg.Filter="[*.dpr]|*.dpr";
			existingProjectDlg.FilterIndex=1;
			// Set whether the dialog should restore the current directory
			// to it's original value.
			existingProjectDlg.RestoreDirectory=true;
			// Show the dialog as a modal dialog box.
			if (existingProjectDlg.ShowDialog()==DialogResult.OK)
			{
				try
				{
					IDEWorkSpace workspace=IDEWorkSpace.SingleInstance;
					if(!workspace.CheckForDuplicateProject(existingProjectDlg.FileName))
					{
						Common.GetFileNameAndPath(existingProjectDlg.FileName,out projectName,false);
						workspace.AddExistingProject(projectName,existingProjectDlg.FileName,"Yes");
						IDEProject project=workspace.ProjectInstance(workspace.CurrentProjectIndex);
						IDEFileManager prjmgr=project.fileManager;
                        // Only the workspace is saved here; the project file is read, not written.
                        IDEWorkSpace.SingleInstance.SaveWorkSpace();
						if(workspace.ProjectCount==1)
						{
							tree.AddProjectNode(project.ProjectName,TreeRootNode,0);
						}
						else
						{
							tree.AddProjectNode(project.ProjectName,TreeRootNode,1);
						}
						for(short dirIndex=0;dirIndex<prjmgr.DirectoryCount;dirIndex++)
						{
							tree.AddDirectoryNode(prjmgr.GetDirectoryName(dirIndex),workspace.CurrentProjectIndex);
							for(short fileIndex=0;fileIndex<prjmgr.FileCount(dirIndex);fileIndex++)
							{
								tree.AddFileNode(prjmgr.GetFileName(dirIndex,fileIndex),workspace.CurrentProjectIndex,dirIndex);
							}
						}
						// The added project becomes the active one in the tree.
						tree.SetActiveProject(workspace.CurrentProjectIndex);
						UpdateMenuAfterWorkSpace();
					}
				}
				catch(Exception exc)
				{
					instance.compilerLog.LogMessage(exc.Message,true);
				}
			}
		}
		public void CloseWorksSpace()
		{
            compilerLog.ClearMessages();
            IDEWorkSpace workspace=IDEWorkSpace.SingleInstance;
            // Order matters: the workspace is saved, then saveIdeOptionals records the open
            // editors while WorkSpaceName and WorkSpacePath are still set, and only then is the
            // workspace closed.
            workspace.SaveWorkSpace();
            saveIdeOptionals();
            workspace.CloseWorkSpace();
            // The root is replaced by a placeholder node rather than removed.
            tree.AddWorkSpaceNode("WorkSpace Does'nt Exist");
            // Returns the menus to the startup state.
            UpdateMenuAfterApplnOpen();
		}
		public void RemoveProject()
		{
			try
			{
				// With the workspace node selected there is no project to remove, so the user is
				// warned and nothing changes.
				if(tree.GetselectedNodeType==NodeTypes.WorkSpaceNode)
				{
					MessageBox.Show("Please select the project to remove","Mini IDE",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return;
				}
				IDEWorkSpace workspace=IDEWorkSpace.SingleInstance;
				IDEProject project=CurrentProjectObj;
				// The project's files are closed before the project is dropped from the workspace,
				// and the workspace is saved right after.
				project.fileManager.CloseAllProjectFiles();
				workspace.RemoveProject();
                IDEWorkSpace.SingleInstance.SaveWorkSpace();
				tree.RemoveProjectNode(NodeTypes.ProjectNode);
				// The tree then follows whichever project the workspace now reports as active.
				tree.SetActiveProject(workspace.ActiveProjectIndex);
				UpdateMenuAfterWorkSpace();
				compilerLog.ClearMessages();
			}
			catch(Exception exc)
			{
				instance.compilerLog.LogMessage(exc.Message,true);
			}
		}
		#endregion
		#region Add Or Remove Files
		/// <summary>
		/// Creates a file in the current project's current directory. The while loop re-opens the
		/// dialog only when the user declines a name with special characters; every other path
		/// leaves through break.
		/// </summary>
		public void AddNewFile()
		{
			string filePath;
			SaveFileDialog createNewFileDialog=new SaveFileDialog();
			// Set the file dialog title.
			createNewFileDialog.Title="Create New File";
			// Set the file type filter.
			createNewFileDialog.Filter="[*.*]|*.*";
			createNewFileDialog.FilterIndex=1;
			// Set whether the dialog should restore the current directory
			// to it's original value.
			createNewFileDialog.RestoreDirectory=true;
			createNewFileDialog.OverwritePrompt=true;
			while(createNewFileDialog.ShowDialog()==DialogResult.OK)
			{
				try
				{
					// Only the name without its extension is checked, so a.b.c is flagged for the
					// '.' in a.b while main.c passes; my-file.c is flagged for '-'.
					char [] InvalidFilenameChars={'~','`','!','@','#','$','%','^','&','(',')','{','}','[',']','"','\'','-','+',';','=',',','.'};
					Common.GetFileNameAndPath(createNewFileDialog.FileName,out filePath,true);
					if(Path.GetFileNameWithoutExtension(createNewFileDialog.FileName).IndexOfAny(InvalidFilenameChars)>=0)
					{
						if(DialogResult.No==MessageBox.Show("Usage of spcial characters in filenames is not recommended, do you want to continue? ",
							"MiniIDE",MessageBoxButtons.YesNo))
							continue;
					}
					IDEWorkSpace workspace=IDEWorkSpace.SingleInstance;
					IDEProject project=CurrentProjectObj;
					// A duplicate name is rejected with a message, and nothing is added or saved.
					if(!project.fileManager.CheckForDuplicateFile(createNewFileDialog.FileName))
					{
						project.fileManager.AddNewFile(filePath,createNewFileDialog.FileName);
						project.SaveProject();
						// The node goes under the file manager's currentDirectoryIndex, the
						// directory the file was added to.
						tree.AddFileNode(filePath,workspace.CurrentProjectIndex,project.fileManager.currentDirectoryIndex);
						UpdateMenuAfterWorkSpace();
					}
					else
					{
						MessageBox.Show(this,"Specified file already exists","Mini IDE",MessageBoxButtons.OK,MessageBoxIcon.Information);
					}
				}
				catch(Exception exc)
				{
					instance.compilerLog.LogMessage(exc.Message,true);
				}
				break;
			}
		}
		/// <summary>
		/// Saves the active editor's file under a new name and renames its tree node; a name
		/// already in the project is refused.
		/// </summary>
		public void SaveAsFile()
		{	
			SaveFileDialog saveAsWindow=new SaveFileDialog();
			// Set the file dialog title.
			saveAsWindow.Title="Save File As ";
			// Set the file type filter.
			saveAsWindow.Filter="[*.*]|*.*";
			saveAsWindow.FilterIndex=1;
			// Set whether the dialog should restore the current directory
			// to it's original value.
			saveAsWindow.RestoreDirectory=true;
			saveAsWindow.OverwritePrompt=true;
			if (saveAsWindow.ShowDialog()== DialogResult.OK)
			{
				try
				{
					// Needs an editor window as ActiveMdiChild; Save As is enabled only while at
					// least one editor is open.
					IDEProject project=CurrentProjectObj;
					if(!project.fileManager.CheckForDuplicateFile(saveAsWindow.FileName))
					{
						string fileName=string.Empty;
						Common.GetFileNameAndPath(saveAsWindow.FileName,out fileName,true);
						project.fileManager.SaveAsFile(fileName,saveAsWindow.FileName);
						// settingChnged marks the project as changed before SaveProject writes it.
						project.settingChnged=true;
						// The tree node is found by the project, directory and file indexes stored
						// in the active editor window, then renamed.
						tree.ChangeNodeText(fileName,((frmEditSource)instance.ActiveMdiChild).prjIndex
							,((frmEditSource)instance.ActiveMdiChild).treeDirIndex,((frmEditSource)instance.ActiveMdiChild).treeFileIndex);
						project.SaveProject();
					}
					else
					{
						MessageBox.Show(this,"Specified file already exists","Mini IDE",MessageBoxButtons.OK,MessageBoxIcon.Information);
					}
				}
				catch(Exception exc)
				{
					instance.compilerLog.LogMessage(exc.Message,true);
				}
			}			
		}
		/// <summary>
		/// Adds one or more existing files to the current project's current directory.
		/// </summary>
		public void OpenFile()
		{
			string filePath;
			IDEWorkSpace workspace=IDEWorkSpace.SingleInstance;
			IDEProject project=CurrentProjectObj;
			OpenFileDialog openFileDialog=new OpenFileDialog();
			// Set the file dialog title.
			openFileDialog.Title="Open File";
			// Set the file type filter.
			 openFileDialog.Filter="*.c ; *.h ; *.a ; *.s ; *.inc|*.c;*.h;*.a;*.s;*.inc|C Source (*.c)|*.c|C Header (*.h)|*.h|ASM Source (*.s;*.a)|*.s;*.a|ASM Header (*.inc)|*.inc|All Files(*.*)|*.*";
			// FilterIndex is 1-based: Source Files selects the second filter (C Source, *.c),
			// Header Files the third (C Header, *.h), and any other directory the combined first
			// filter.
			if(project.fileManager.GetDirectoryName(project.fileManager.currentDirectoryIndex)=="Source Files")
				openFileDialog.FilterIndex=2;
			else if(project.fileManager.GetDirectoryName(project.fileManager.currentDirectoryIndex)=="Header Files")
				openFileDialog.FilterIndex=3;
			else
				openFileDialog.FilterIndex=1;
			// Set whether the dialog should restore the current directory
			// to it's original value.
			openFileDialog.RestoreDirectory=true;
			openFileDialog.Multiselect=true;
			// Show the dialog
			if (openFileDialog.ShowDialog()== DialogResult.OK)
			{
				try
				{
					char [] InvalidFilenameChars={'~','`','!','@','#','$','%','^','&','(',')','{','}','[',']','"','\'','-','+',';','=',',','.'};
					// A file refused at the special-character prompt is skipped and the rest are
					// still handled; duplicates are skipped silently.
					foreach (string fileName in openFileDialog.FileNames)
					{
						Common.GetFileNameAndPath(fileName,out filePath,true);
						if(Path.GetFileNameWithoutExtension(fileName).IndexOfAny(InvalidFilenameChars)>=0)
						{
							if(DialogResult.No==MessageBox.Show(fileName+": Usage of spcial characters in filenames is not recommended, do you want to continue? ",
								"MiniIDE",MessageBoxButtons.YesNo))
								continue;
						}
						if(!project.fileManager.CheckForDuplicateFile(fileName))
						{
							// Each file is added and the project saved one at a time, so an
							// exception keeps the files already added and skips the rest.
							project.fileManager.OpenFile(filePath,fileName);
							project.SaveProject();
							tree.AddFileNode(filePath,workspace.CurrentProjectIndex,project.fileManager.currentDirectoryIndex);
							UpdateMenuAfterWorkSpace();
						}
					}
				}
				catch(Exception exc)
				{
					instance.compilerLog.LogMessage(exc.Message,true);
				}
			}
		}

		/// <summary>
		/// Opens a file in an editor window without any file-manager call, reusing a window already
		/// showing it.
		/// </summary>
		public void OpenFileFromMenuAndToolBar()
		{
			OpenFileDialog openFileDialog=new OpenFileDialog();
			// Set the file dialog title.
			openFileDialog.Title="Open File";
			// Set the file type filter.
			openFileDialog.Filter="[*.*]|*.*";
			openFileDialog.FilterIndex=1;
			// Set whether the dialog should restore the current directory
			// to it's original value.
			openFileDialog.RestoreDirectory=true;
			// Needs an active project; Open is disabled while the workspace has none.
			openFileDialog.InitialDirectory=IDEWorkSpace.SingleInstance.ActiveProject.ProjectPath;
			// Show the dialog
			if (openFileDialog.ShowDialog()== DialogResult.OK)
			{
				frmEditSource sourc;
				// Every MDI child is cast to frmEditSource, so only editor windows may be MDI
				// children of this form.
				foreach(Form child in this.MdiChildren)
				{
					sourc=(frmEditSource)child;
					// A trailing '*' is trimmed from the window title before it is compared with
					// the chosen path; a match is brought forward instead of opened twice.
					if(sourc.Text.TrimEnd('*')==openFileDialog.FileName)
					{
						sourc.BringToFront();
						return;
					}
				}
				sourc=new frmEditSource(openFileDialog.FileName,OPEN);
				sourc.MdiParent=this;
				sourc.Show();
				UpdateMenuAfterWorkSpace();
			}
		}
		/// <summary>
		/// Creates a new file in an editor window, starting in the active project's folder.
		/// </summary>
		public void AddNewFileFromMenuAndToolBar()
		{
			SaveFileDialog createNewDlg=new SaveFileDialog();
			// Set the file dialog title.
			createNewDlg.Title="Create New File";
			// Set the file type filter.
			createNewDlg.Filter="[*.*]|*.*";
			createNewDlg.FilterIndex=1;
			// Set whether the dialog should restore the current directory
			// to it's original value.
			createNewDlg.RestoreDirectory=true;
			createNewDlg.OverwritePrompt=true;
			createNewDlg.InitialDirectory=IDEWorkSpace.SingleInstance.ActiveProject.ProjectPath;
			if (createNewDlg.ShowDialog()==DialogResult.OK)
			{
				frmEditSource sourc;
				foreach(Form child in this.MdiChildren)
				{
					// An editor already showing the chosen path is closed, then a fresh one is
					// made with NEW for the same path.
					sourc=(frmEditSource)child;
					if(sourc.Text.TrimEnd('*')==createNewDlg.FileName)
					{
						sourc.Close();
						break;
					}
				}
				sourc=new frmEditSource(createNewDlg.FileName,NEW);
				sourc.MdiParent=this;
				sourc.Show();
				UpdateMenuAfterWorkSpace();
			}
		}
		/// <summary>
		/// CloseFile and RemoveFile act on the project at CurrentProjectIndex, which need not be
		/// the active project.
		/// </summary>
		public void CloseFile()
		{
			IDEWorkSpace workspace=IDEWorkSpace.SingleInstance;
			IDEProject project=workspace.ProjectInstance(workspace.CurrentProjectIndex);
			project.fileManager.CloseFile();
			UpdateMenuAfterWorkSpace();
		}
		public void RemoveFile()
		{
			IDEWorkSpace workspace=IDEWorkSpace.SingleInstance;
			IDEProject project=workspace.ProjectInstance(workspace.CurrentProjectIndex);
			project.fileManager.RemoveFile();
			tree.RemoveFileNode();
			// The project is saved after the node is removed, so the project file no longer lists
			// the file.
			project.SaveProject();
			UpdateMenuAfterWorkSpace();
		}
		#endregion
		/// <summary>
		/// Project at CurrentProjectIndex, used by the file commands; the build commands use
		/// ActiveProject instead.
		/// </summary>
		public IDEProject CurrentProjectObj
		{
			get
			{
				IDEWorkSpace workSpace=IDEWorkSpace.SingleInstance;
				return workSpace.ProjectInstance(workSpace.CurrentProjectIndex);
			}
		}

		#region Update Menu Items
		/// <summary>
		/// menuItemWorkSpace sits in the File menu, which SetAllMenuItems(false) disabled, so it is
		/// re-enabled to reach its New and Open items; Close Workspace stays off.
		/// </summary>
		private void UpdateMenuAfterApplnOpen()
		{
			SetAllMenuItems(false);
			menuItemWorkSpace.Enabled=true;
			menuItemNewWS.Enabled		=true;
			menuItemOpenWS.Enabled		=true;
			menuItemCmpPath.Enabled     =true;
		}
		/// <summary>
		/// File saving and editing items follow whether any editor is open: one or more children
		/// enables them and every Edit submenu item, none disables them.
		/// </summary>
		private void CheckAllChildWinClosed()
		{
			bool SetEditMenu=false;
			if(this.MdiChildren.Length!=0)
			{
				SetEditMenu=true;
			}
			menuItemClose.Enabled=SetEditMenu;
			menuItemSave.Enabled=SetEditMenu;
			tbButtonSave.Enabled=SetEditMenu;
			menuItemSaveAs.Enabled=SetEditMenu;
			foreach(MenuItem item in menuItemEdit.MenuItems)
			{
				item.Enabled=SetEditMenu;
			}
			// The compiler path item lives in the Edit menu, so it is switched back on after the
			// loop to stay usable without an editor.
			menuItemCmpPath.Enabled = true; 
		}
		/// <summary>
		/// Like CheckAllChildWinClosed, but it compares the child count with one instead of zero
		/// and leaves the Edit items alone.
		/// </summary>
		public	void CheckAllChildWinClosed1()
		{
			bool SetEditMenu=false;
			if(this.MdiChildren.Length!=1)
			{
				SetEditMenu=true;
			}
			menuItemClose.Enabled=SetEditMenu;
			menuItemSave.Enabled=SetEditMenu;
			tbButtonSave.Enabled=SetEditMenu;
			menuItemSaveAs.Enabled=SetEditMenu;
		}
		/// <summary>
		/// Switches the File, Project and Build submenus, the workspace items and all toolbar
		/// buttons together. The Edit items and the top-level menus are left alone, and Exit stays
		/// enabled either way.
		/// </summary>
		private void SetAllMenuItems(bool paramBool)
		{
			//First set all sub items of build menu.
			for(short newIndex=0;newIndex<menuItemBBuild.MenuItems.Count;newIndex++)
			{
				menuItemBBuild.MenuItems[newIndex].Enabled=paramBool;
			}
			//Set all sub items of File menu.
			for(short newIndex=0;newIndex<menuItemFile.MenuItems.Count;newIndex++)
			{
				menuItemFile.MenuItems[newIndex].Enabled=paramBool;
			}
			//enable New Work Space menu item
			menuItemNewWS.Enabled=paramBool;
			menuItemOpenWS.Enabled=paramBool;
			menuItemCloseWS.Enabled=paramBool;

			//Then set all sub items of project menu.
			for(short newIndex=0;newIndex<menuItemProject.MenuItems.Count;newIndex++)
			{
				menuItemProject.MenuItems[newIndex].Enabled=paramBool;
			}
			//Set all sub items of build menu.
			for(short newIndex=0;newIndex<menuItemBuild.MenuItems.Count;newIndex++)
			{
				menuItemBuild.MenuItems[newIndex].Enabled=paramBool;
			}
			menuItemExit.Enabled=true;			

			//Setting tool bar buttons enabled functionality
			tbButtonNew.Enabled=paramBool;
			tbButtonOpen.Enabled=paramBool;
			tbButtonSave.Enabled=paramBool;
			tbButtonBuild.Enabled=paramBool;
			tbButtonDebug.Enabled=paramBool;
			tButtonBldSoln.Enabled=paramBool;
			tbButtonRebuild.Enabled=paramBool;
			tbButtonPrjOptions.Enabled=paramBool;
		}
		/// <summary>
		/// Called after each workspace, project or file change to bring the menus and toolbar in
		/// line with the workspace.
		/// </summary>
		public void UpdateMenuAfterWorkSpace()
		{
			SetAllMenuItems(true);
			// Save, Save As and Close start off here and are turned back on by
			// CheckAllChildWinClosed at the end when an editor is open, so that call must stay
			// last.
			menuItemSave.Enabled=false;
			tbButtonSave.Enabled=false;
			menuItemSaveAs.Enabled=false;
			menuItemClose.Enabled=false;
			// An empty workspace keeps only the workspace commands and the ones that add a
			// project.
			if(IDEWorkSpace.SingleInstance.ProjectCount==0)
			{
				menuItemNew.Enabled=false;
				tbButtonNew.Enabled=false;
				menuItemOpen.Enabled=false;
				tbButtonOpen.Enabled=false;
				menuItemRemovePrj.Enabled=false;
				menuItemPrjSettings.Enabled=false;
				tbButtonPrjOptions.Enabled=false;
				menuItemRun.Enabled=false;
				menuItemBBuild.Enabled=false;
				tbButtonBuild.Enabled=false;
				tbButtonRebuild.Enabled=false;
				this.menuItemRebuild.Enabled=false;
				menuItemBldSoln.Enabled=false;
				tButtonBldSoln.Enabled=false;
				menuItemDebug.Enabled=false;
				tbButtonDebug.Enabled=false;
				menuItemDownLoad.Enabled=false;
			}
			if(IDEWorkSpace.SingleInstance.ProjectCount>0)
			{
				// With projects present, Debug, Run and Download follow the active project's
				// debugSupported.
				UpdateDebugMenuItems(IDEWorkSpace.SingleInstance.ActiveProjectIndex);
			}
			CheckAllChildWinClosed();
			menuItemCmpPath.Enabled=true;
		}
		#endregion
		#region Update Menu Items
		public void UpdateDebugMenuItems(short paraPrjIndex)
		{
			try
			{
				// debugSupported gates Debug, Run and Download together, and the toolbar tooltip
				// says why the button is off.
				bool setEnable=IDEWorkSpace.SingleInstance.ProjectInstance(paraPrjIndex).debugSupported;
				instance.menuItemDebug.Enabled=setEnable;			
				instance.tbButtonDebug.Enabled=setEnable;			
				if(!setEnable)
				{
					instance.tbButtonDebug.ToolTipText="Debug not supported for the present Active Project";
				}
				else
				{
					instance.tbButtonDebug.ToolTipText="Debug Active Project";
				}
				instance.menuItemRun.Enabled=setEnable;
				instance.menuItemDownLoad.Enabled=setEnable;
			}
			catch(Exception exc)
			{
				compilerLog.LogMessage(exc.Message,true);
			}
		}
		public void UpdateHelpMenuItems(short paraPrjIndex)
		{
			try
			{
				// Rebuilds the project's help entries after the fixed first Help item.
				ArrayList helps=IDEWorkSpace.SingleInstance.ProjectInstance(paraPrjIndex).GetHelpInfo();
				int index;
				// Removing from the end down to index 1 keeps index 0 (the user manual) and avoids
				// shifting the items still to be removed.
				for(index=menuItemHelp.MenuItems.Count-1;index>0;index--)
				{
					menuItemHelp.MenuItems.RemoveAt(index);
				}
				short newIndex=0;
				MenuItem helpMenu;
				foreach(IDEProject.HelpFile help in helps)
				{
					helpMenu=new MenuItem(help.menuName);
					helpMenu.Click+=new EventHandler(this.HelpMenuHandler);
					// Entries are inserted at 1, 2 and so on; HelpMenuHandler passes the clicked
					// item's Index to ShowHelp, so the first help file is reached with index 1.
					menuItemHelp.MenuItems.Add(++newIndex,helpMenu);
				}
			}
			catch(Exception exc)
			{
				compilerLog.LogMessage(exc.Message,true);
			}
		}
		#endregion
		#region Compiler Operations
		private void GetCompilersInfo()
		{
			try
			{
				string []compilerDetails=null;
				string cmpInstallPath,keyname;
				// Each *.xml in the application's Compiler folder defines one compiler, keyed by
				// its file name without extension, so abc.xml gives abc. A missing folder throws,
				// is logged, and leaves the table empty.
				compilerDetails=Directory.GetFiles(Common.AppPath()+"\\Compiler","*.xml");
				foreach(string file in compilerDetails)
				{
					keyname=Path.GetFileNameWithoutExtension(file);
					// The install path is null when the registry has no entry; CompilerPathClick
					// looks it up again later.
					cmpInstallPath=this.GetCompilerInstallPath(keyname);
					compilers.Add(keyname,new Compiler(keyname,cmpInstallPath));
				}
			}
			catch(Exception exc)
			{
				compilerLog.LogMessage("Error in GetCompilersInfo :"+exc.Message,true);
			}
		}

		/// <summary>
		/// Reads the InstallDir value stored for one compiler under HKEY_LOCAL_MACHINE; it returns
		/// null when the key or value is missing or on any error.
		/// </summary>
		public string GetCompilerInstallPath(string paraCompilerName)
		{
			try
			{
				string key="InstallDir";
				RegistryKey hkml = Registry.LocalMachine; 
				string subkey = "SOFTWARE\\Pelrebex Technologies\\MiniIDE\\"+paraCompilerName;
				// Registry key and value names are case-insensitive, so upper-casing them does not
				// change the lookup; the key is opened read-only.
				RegistryKey rk = hkml.OpenSubKey(subkey.ToUpper());
				if(rk!=null)
				{
					string installPath=(string)rk.GetValue(key.ToUpper());
					rk.Close();
					return installPath;
				}
				return null;
			}
			catch(Exception exc)
            {
				instance.compilerLog.LogMessage("Error in Getting Compiler Installation path :"+exc.Message,true);
				return null;
			}
		}
		private void UpdateCompilerMenuItems(MenuItem paraMenuItem)
		{
			try
			{
				foreach(String key in compilers.Keys)
				{
					// Each entry's text is the compiler key, which CompilerPathClick uses to find
					// both the Compiler object and the registry key.
					paraMenuItem.MenuItems.Add(new MenuItem(key,new EventHandler(this.CompilerPathClick)));
				}
			}
			catch(Exception exc)
            {
				compilerLog.LogMessage("Error in adding menu items  :"+exc.Message,true);
			}
		}
		/// <summary>
		/// Shows the stored install path for the clicked compiler and, on OK, writes the new one to
		/// the registry and to the cached Compiler.
		/// </summary>
		private void CompilerPathClick(object sender, EventArgs e)
		{
			try
			{
				string key="InstallDir";
				string subkey = "SOFTWARE\\Pelrebex Technologies\\MiniIDE\\"+((MenuItem)sender).Text;
				RegistryKey hkml = Registry.LocalMachine;
				// A path missing at startup is looked up again before the dialog opens.
				if(((Compiler)compilers[((MenuItem)sender).Text]).installedPath==null)
				{
					((Compiler)compilers[((MenuItem)sender).Text]).installedPath=GetCompilerInstallPath(((MenuItem)sender).Text);
				}
				frmCmpInfo cmpInfo=new frmCmpInfo(((MenuItem)sender).Text,((Compiler)compilers[((MenuItem)sender).Text]).installedPath);
				cmpInfo.ShowDialog();
				if(cmpInfo.DialogResult==DialogResult.OK)
				{

					// CreateSubKey opens the key for writing or creates it; a refused write throws
					// before the cached path is changed and is logged by the catch.
					RegistryKey myKey = hkml.CreateSubKey(subkey);
					myKey.SetValue(key.ToUpper(), cmpInfo.SelectedCmpPath);
					((Compiler)compilers[((MenuItem)sender).Text]).installedPath=cmpInfo.SelectedCmpPath;
					hkml.Close();
					myKey.Close();
					// Runs only after the new path is stored in both the registry and the cache.
					IDEWorkSpace.SingleInstance.ForceMakeFileGen();
				}
			}
			catch(Exception exc)
			{
				compilerLog.LogMessage(exc.Message,true);
			}
		}
		#endregion
		#region Event Handlers
		/// <summary>
		/// Buttons are told apart by their position in toolBarIDE.Buttons: 0 New, 1 Open, 2 Save, 3
		/// the separator (no case), 4 Build, 5 Build Solution, 6 Rebuild, 7 Debug, 8 project
		/// settings. Reordering the buttons changes this mapping.
		/// </summary>
		private void toolBarIDE_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			switch (toolBarIDE.Buttons.IndexOf(e.Button))
			{
				case 0:
					AddNewFileFromMenuAndToolBar();
					break;
				case 1:
					OpenFileFromMenuAndToolBar();
					break;
				case 2:
					CurrentProjectObj.fileManager.SaveFile();
					break;
				case 4:
					// Unlike the Build menu item, the toolbar build does not clear the message
					// pane first.
					IDEWorkSpace.SingleInstance.ActiveProject.Build();
					break;
				case 5:
					IDEWorkSpace.SingleInstance.BuildSolution();
					break;
				case 6:
					IDEWorkSpace.SingleInstance.ActiveProject.Rebuild();
					break;
				case 7:
					IDEWorkSpace.SingleInstance.ActiveProject.Debug();
					break;
				case 8:
					IDEWorkSpace.SingleInstance.ActiveProject.ShowSettings();
					break;
			}
		}
		/// <summary>
		/// Dispatches every main-menu click by comparing sender with the menu fields; the edit
		/// items forward to the active editor window.
		/// </summary>
		private  void MenuItemHandler(object sender, System.EventArgs e)
		{
			if(sender==menuItemNewWS)
			{
				NewWorkSpace();
			}
			else if(sender==menuItemOpenWS)
			{
				// The current dpt watcher and timer are detached before the workspace is replaced
				// or closed, so a later write to the old .dpt cannot trigger a reload.
				if(dptWatcher!=null)
					dptWatcher.Changed -= new FileSystemEventHandler(this.dptWatcher_Changed);
				if(dptFileTimer!=null)
					dptFileTimer.Stop();

				OpenWorkSpace();
			}
			else if(sender==menuItemCloseWS)
			{
				if(dptWatcher!=null)
					dptWatcher.Changed -= new FileSystemEventHandler(this.dptWatcher_Changed);
				if(dptFileTimer!=null)
					dptFileTimer.Stop();

				CloseWorksSpace();
			}
			else if(sender==menuItemNewPrj)
			{
				AddNewProject();
			}
			else if(sender==menuItemExistingPrj)
			{
				AddExistingProject();
			}
			else if(sender==menuItemRemovePrj)
			{
				RemoveProject();
			}
			else if(sender==menuItemNew)
			{
				AddNewFileFromMenuAndToolBar();
			}
			else if(sender==menuItemOpen)
			{
				OpenFileFromMenuAndToolBar();
			}
			else if(sender==menuItemSave)
			{
				CurrentProjectObj.fileManager.SaveFile();
			}
			else if(sender==menuItemClose)
			{
				this.CloseFile();
			}
			else if(sender==menuItemSaveAs)
			{
				this.SaveAsFile();
			}
			else if(sender==menuItemExit)
			{
				// After a start with a path only this form closes; a standalone start ends the
				// whole application.
				if(Common.calledFromOtherAppliation)
				{
					this.Close();
				}
				else
				{
					Application.Exit();
				}
			}
			else if(sender==menuItemPrjSettings)
			{
				IDEWorkSpace.SingleInstance.ActiveProject.ShowSettings();
			}
			else if(sender==menuItemAbout)
			{
				//Displays an About Dialog box
				MessageBox.Show(this,AboutMessage,"About MiniIDE",MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
			else if(sender==menuItemBBuild)
			{
				compilerLog.ClearMessages();
				IDEWorkSpace.SingleInstance.ActiveProject.Build();
			}
			else if(sender==menuItemBldSoln)
			{
				compilerLog.ClearMessages();
				IDEWorkSpace.SingleInstance.BuildSolution();
			}
			else if(sender==menuItemDebug)
			{
				IDEWorkSpace.SingleInstance.ActiveProject.Debug();
			}
			else if(sender==menuItemRun)
			{
				IDEWorkSpace.SingleInstance.ActiveProject.ExcecuteDbgCmds("Run");
			}
			else if(sender==menuItemDownLoad)
			{
				IDEWorkSpace.SingleInstance.ActiveProject.ExcecuteDbgCmds("DownLoad");
			}
			else if(sender==menuItemUndo)
			{
				((frmEditSource)this.ActiveMdiChild).EditOperations((short)modWorkspace.EditOpTypes.Undo);
			}
			else if(sender==menuItemRedo)
			{
				((frmEditSource)this.ActiveMdiChild).EditOperations((short)modWorkspace.EditOpTypes.Redo);
			}
			else if(sender==menuItemSelectAll)
			{
				((frmEditSource)this.ActiveMdiChild).EditOperations((short)modWorkspace.EditOpTypes.SelectAll);
			}
			else if(sender==menuItemCut)
			{
				((frmEditSource)this.ActiveMdiChild).EditOperations((short)modWorkspace.EditOpTypes.Cut);
			}
			else if(sender==menuItemCopy)
			{
				((frmEditSource)this.ActiveMdiChild).EditOperations((short)modWorkspace.EditOpTypes.Copy);
			}
			else if(sender==menuItemPaste)
			{
				((frmEditSource)this.ActiveMdiChild).EditOperations((short)modWorkspace.EditOpTypes.Paste);
			}
			else if(sender==menuItemFind)
			{
				// A modeless find window owned by this form, so it stays above it and closes with
				// it.
				frmFind findDialog=new frmFind();
				findDialog.Owner=this;
				findDialog.Show();
			}
			else if(sender==menuItemRebuild)
			{
				IDEWorkSpace.SingleInstance.ActiveProject.Rebuild();
			}
		}
		private  void HelpMenuHandler(object sender, System.EventArgs e)
		{
			try
			{
				// MenuItem.Index is the item's position under Help, which UpdateHelpMenuItems made
				// 1-based for the help files.
				IDEWorkSpace.SingleInstance.ActiveProject.ShowHelp(((MenuItem)sender).Index);
			}
			catch(Exception exc)
			{
				compilerLog.LogMessage(exc.Message,true);
			}	
		}
		private void UserManual_Help(object sender, System.EventArgs e)
		{
			try
			{
				// The manual is looked up in a UserManual folder next to the executable.
				string filename=Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),"UserManual","MiniIDE_User_Manual.pdf");
				// The assembly's location is a local path.
				filename=filename.Replace("file:\\","");
				HelpWin.ShowURL(filename,false);
			}
			catch(Exception exc)
			{
				compilerLog.LogMessage(exc.Message,true);
			}	
		}
		private void menuItemBuild_Popup(object sender, System.EventArgs e)
		{
			if(IDEWorkSpace.SingleInstance.ProjectCount>0)
			{
				// The texts are refreshed on each popup with the active project's name, so a
				// project named motor shows Build  motor followed by padding spaces.
				menuItemBBuild.Text="Build  "+IDEWorkSpace.SingleInstance.ActiveProject.ProjectName+"       ";
				menuItemRebuild.Text="Rebuild "+IDEWorkSpace.SingleInstance.ActiveProject.ProjectName+"    ";
			}
		}
		#endregion

		private void menuItemEdit_Popup(object sender, System.EventArgs e)
		{
			// CheckAllChildWinClosed first enables every Edit item when an editor is open; the
			// lines below then narrow Undo, Redo, Cut, Copy and Paste to what the active editor
			// allows.
			this.CheckAllChildWinClosed();
			if(this.MdiChildren.Length>0)
			{
				menuItemRedo.Enabled=((frmEditSource)this.ActiveMdiChild).CanRedo;
				menuItemUndo.Enabled=((frmEditSource)this.ActiveMdiChild).CanUndo;
				menuItemCut.Enabled =menuItemCopy.Enabled =((frmEditSource)this.ActiveMdiChild).CanCutOrCopy;
				menuItemPaste.Enabled =((frmEditSource)this.ActiveMdiChild).CanPaste;
			}
		}
        /// <summary>
        /// Reads a .dpt made of Key=value lines, adds one project built from it to the current
        /// workspace, and saves the workspace.
        /// </summary>
        private void ReadFileInfoFromDpt(string paraDptFile)
        {
            /*
             * File Format
             * 
             * ------------------------------------------- 
             * [BUILD]   
             * Device="xc888"   
             * Compiler="keil"   
             * ......
             * File_1="C:\Program Files\Keil\C51\INC\Siemens\XC80x.C"   
             * File_2="main.c"
             * File_3="test.c"
             * 
             * :::::::::::::::::::::::
             * ---------------------------------------------
             */
            StreamReader sr = null;
            try
            {
                sr = new StreamReader(paraDptFile);
                string sLine = null;
                string[] sRef;
                char[] delimiter = { '=' };
                string targetName, compilerName;
                targetName = compilerName = null;
                
                ArrayList fileArr = new ArrayList();
                while (((sLine = sr.ReadLine()) != null))
                {
                    // Split on '='; the key is sRef[0] and the value sRef[1].
                    sRef = sLine.Split(delimiter);
                    if (sRef.Length < 1)
                        continue;
                    // string.IsInterned returns the interned copy of the key or null. The literals
                    // Device and Compiler are interned, so only an exact Device or Compiler key
                    // matches a case; null and other keys fall through to the File test.
                    switch (string.IsInterned(sRef[0]))
                    {
                        case "Device":
                            // Quotes are stripped, so Device="abc" gives abc, and the
                            // application's Target folder must then contain abc.xml.
                            targetName = sRef[1].Replace("\"", "");
                            if (!File.Exists(Common.AppPath() +
                                "\\Target\\" + targetName + ".xml"))
                            {
                                // The reader is closed before throwing because the NotSupported
                                // catch below rethrows without closing it.
                                sr.Close();
                                throw new NotSupported(targetName + " target is not supported by MiniIDE");
                            }
                            // continue skips the File test for this line.
                            continue;
                        case "Compiler":
                            compilerName = sRef[1].Replace("\"", "");
                            if (!File.Exists(Common.AppPath() +
                                "\\Compiler\\" + compilerName + ".xml"))
                            {
                                sr.Close();
                                throw new NotSupported(compilerName + " compiler is not supported by MiniIDE");
                            }
                            continue;
                    }
                    // Any other key containing File, such as File_1 or File_2, adds its unquoted
                    // value to the list in file order; a File key with no '=' is skipped.
                    if (sRef[0].IndexOf("File") >= 0)
                    {
                        if(sRef.Length > 1)
                            fileArr.Add(sRef[1].Replace("\"", ""));
                    }
                }
                sr.Close();
                // The project name and .dpr path come from the .dpt path: C:\proj\board.dpt gives
                // board and C:\proj\board.dpr. A missing Device or Compiler line passes that
                // argument as null.
                IDEWorkSpace.SingleInstance.AddDptProject(Path.GetFileNameWithoutExtension(Path.GetFileName(paraDptFile)),
                   Path.GetDirectoryName(paraDptFile) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(paraDptFile) + ".dpr",
                   compilerName, targetName, fileArr);
                IDEWorkSpace.SingleInstance.SaveWorkSpace();
            }
            catch(NotSupported exc)
            {
                // Rethrown so OpenWorkSpace or dptFileTimer_Tick can close the workspace and tell
                // the user.
                throw exc;
            }
            catch (Exception exc)
            {
                // Any other failure is logged and swallowed, and the caller goes on as if the read
                // had succeeded.
                compilerLog.LogMessage("ReadFileInfoFromDpt: " + exc.Message, true);
                if (sr != null)
                    sr.Close();
            }

        }
        // Define the event handlers.
        private void dptWatcher_Changed(object sender, FileSystemEventArgs e)
        {
            // Each notification adds one Tick subscription and sets the flag. dptFileTimer_Tick
            // removes one subscription per call, so after a burst of N writes the next tick runs
            // the handler N times; only the first finds the flag set and prompts, and then all N
            // subscriptions are gone.
            dptFileTimer.Tick+=new EventHandler(this.dptFileTimer_Tick);
            this.dptFileModified = true;
        }

        private void dptFileTimer_Tick(object sender, EventArgs e)
        {
            if (this.dptFileModified)
            {
                string projectName=null;
                // Cleared before the modal box opens, so calls made while it is showing skip the
                // prompt.
                this.dptFileModified = false;
                if (MessageBox.Show(this,this.dptFileName + " " + "file is changed, do you want to reload? ", "Mini IDE",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    try
                    {

                        // Reloading closes the current workspace, saving it and its layout, then
                        // repeats the dpt part of OpenWorkSpace while keeping the existing watcher
                        // and timer.
                        this.CloseWorksSpace();
                        Common.GetFileNameAndPath(dptFileName, out projectName, false);
                        string wsPath = Path.GetDirectoryName(dptFileName) +
                            Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(dptFileName) + ".dws";
                        this.CreateNewWorkSpace(wsPath, Path.GetFileNameWithoutExtension(projectName));
                        this.ReadFileInfoFromDpt(dptFileName);
                        this.FrameWsTree(projectName);
                    }
                    catch (NotSupported exc)
                    {
                        // An unsupported device or compiler in the edited file stops watching and
                        // leaves no workspace open.
                        if (dptWatcher != null)
                        {
                            dptWatcher.Changed -= new FileSystemEventHandler(this.dptWatcher_Changed);
                        }
                        if (dptFileTimer != null)
                        {
                            dptFileTimer.Stop();
                        }
                        this.CloseWorksSpace();
                        MessageBox.Show(exc.message, "Mini IDE");
                    }
                    catch (Exception exc)
                    {
                        this.compilerLog.LogMessage("dptFileTimer_Tick: " + exc.Message, true);
                    }
                }
            }
            // Runs whether or not a prompt was shown, removing the one subscription this call
            // stands for.
            dptFileTimer.Tick-=new EventHandler(this.dptFileTimer_Tick);
        }

        /// <summary>
        /// Writes the open editors' paths and positions to the .dop file, one FileDoc element per
        /// editor window under a single root element.
        /// </summary>
        private void saveIdeOptionals()
        {
            try
            {
                // A blank name means no workspace is open, so nothing is written.
                if (IDEWorkSpace.SingleInstance.WorkSpaceName.Trim() != "")
                {
                    XmlTextWriter tr = new XmlTextWriter(Path.GetDirectoryName(IDEWorkSpace.
                        SingleInstance.WorkSpacePath) + "\\" + IDEWorkSpace.SingleInstance.WorkSpaceName + optFileExtension,
                        null);
                    tr.WriteStartDocument();
                    tr.Formatting = Formatting.Indented;
                    tr.WriteStartElement("MiniIDEOpt");
                    frmEditSource editsrc;
                    foreach (Form win in instance.MdiChildren)
                    {
                        editsrc = (frmEditSource)win;
                        tr.WriteStartElement("FileDoc");
                        // Name is written before Cord because OpenIdeOpts reads the attributes by
                        // position.
                        tr.WriteAttributeString("Name", editsrc.Text.TrimEnd('*'));
                        // Cord is top,left,width,height in pixels, for example 10,20,600,400;
                        // OpenWinds receives it in this order.
                        tr.WriteAttributeString("Cord", editsrc.Top.ToString() + "," +
                            editsrc.Left.ToString() + "," + editsrc.Width.ToString() + "," + editsrc.Height.ToString());
                        // With only attributes written, WriteEndElement closes FileDoc as an empty
                        // element, so the file contains no FileDoc end tags.
                        tr.WriteEndElement();
                        

                    }
                    tr.WriteEndElement();
                    tr.WriteEndDocument();
                    tr.Flush();
                    tr.Close();
                }
            }
            catch (Exception exc)
            {
                this.compilerLog.LogMessage("saveIdeOptionals: " + exc.Message, true);
            }
        }

        /// <summary>
        /// Reopens the editor windows listed in the workspace's .dop file; when the file is
        /// missing, nothing changes.
        /// </summary>
        private void OpenIdeOpts()
        {
            try
            {
                string title=null;
                string posCord=null;
                if (File.Exists(Path.GetDirectoryName(IDEWorkSpace.SingleInstance.WorkSpacePath) + "\\" +
                    IDEWorkSpace.SingleInstance.WorkSpaceName + optFileExtension))
                {
                    XmlTextReader reader = new XmlTextReader(Path.GetDirectoryName(IDEWorkSpace.
                        SingleInstance.WorkSpacePath) + "\\" + IDEWorkSpace.SingleInstance.WorkSpaceName + optFileExtension);
                    // No external resources such as a DTD are resolved while reading.
                    reader.XmlResolver = null;
                    while (reader.Read())
                    {
                        // MoveToContent skips the declaration and whitespace so that Name is the
                        // name of an element.
                        reader.MoveToContent();
                        // Only start tags can match, and FileDoc is written as an empty element,
                        // so each entry is handled once.
                        if (reader.Name == "FileDoc")
                        {
                            // Attributes are read by position, first Name and then Cord, the order
                            // saveIdeOptionals writes them in.
                            reader.MoveToNextAttribute();
                            title = reader.Value;
                            reader.MoveToNextAttribute();
                            posCord = reader.Value;
                            IDEWorkSpace.SingleInstance.OpenWinds(title, posCord);
                        }
                        
                    }
                    reader.Close();
                }
            }
            catch (Exception exc)
            {
                this.compilerLog.LogMessage("OpenIdeOpts: " + exc.Message, true);
            }
        }

        /// <summary>
        /// Saves the layout. A standalone start also closes the workspace, which saves it and
        /// writes the .dop again; a start with a path leaves the workspace open.
        /// </summary>
        private void frmMainMDI_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            saveIdeOptionals();
            if (!Common.calledFromOtherAppliation) {
                this.CloseWorksSpace();
            }
        }
        /// <summary>
        /// The active project is asked to close its settings window only when the workspace has
        /// projects; errors are logged.
        /// </summary>
        public void CloseSettingsWin()
        {
            try
            {
                if (IDEWorkSpace.SingleInstance.ProjectCount > 0)
                {
                    IDEWorkSpace.SingleInstance.ActiveProject.CloseSettingsWin();
                }
            }
            catch(Exception exc)
            {
                this.compilerLog.LogMessage("CloseSettingsWin: " + exc.Message, true);
            }
        }
	}
}
