using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace NormeMex
{
	/// <summary>
	/// Summary description for frmTreeView.
	/// </summary>
	public class frmTreeView : System.Windows.Forms.Form
	{
		//Declarations
		private System.Windows.Forms.TreeView TvwTree;
		private System.Windows.Forms.ImageList imageListIDE;
		private System.Windows.Forms.ContextMenu treecontextMenu;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TreeNode curActPrNode=new System.Windows.Forms.TreeNode();
		private bool activePrjFlag=false;
		
		//Declarations
		//------------------------------------------------------------------------------------------
		//Constructors

		public frmTreeView(string ParamTreeRootname )
		{	
			// The tree control is created in InitializeComponent, so it must run before the
			// workspace node is added.
			InitializeComponent();
			AddWorkSpaceNode(ParamTreeRootname);
		}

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
		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmTreeView));
			this.TvwTree = new System.Windows.Forms.TreeView();
			this.imageListIDE = new System.Windows.Forms.ImageList(this.components);
			this.treecontextMenu = new System.Windows.Forms.ContextMenu();
			this.SuspendLayout();
			// 
			// TvwTree
			// 
			this.TvwTree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TvwTree.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.TvwTree.ImageList = this.imageListIDE;
			this.TvwTree.Location = new System.Drawing.Point(0, 0);
			this.TvwTree.Name = "TvwTree";
			this.TvwTree.Size = new System.Drawing.Size(256, 512);
			this.TvwTree.TabIndex = 0;
			this.TvwTree.Click += new System.EventHandler(this.TvwTree_Click);
			this.TvwTree.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TvwTree_MouseUp);
			this.TvwTree.DoubleClick += new System.EventHandler(this.TvwTree_DoubleClick);
			this.TvwTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TvwTree_AfterSelect);
			// 
			// imageListIDE
			// 
			this.imageListIDE.ImageSize = new System.Drawing.Size(16, 16);
			this.imageListIDE.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListIDE.ImageStream")));
			this.imageListIDE.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// treecontextMenu
			// 
			this.treecontextMenu.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.treecontextMenu.Popup += new System.EventHandler(this.treecontextMenu_Popup);
			// 
			// frmTreeView
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(256, 512);
			this.ControlBox = false;
			this.Controls.Add(this.TvwTree);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmTreeView";
			this.Text = "frmTreeView";
			this.ResumeLayout(false);

		}
		#endregion

		public  void AddWorkSpaceNode(string paramNodeName)
		{
			TreeNode tNode = new TreeNode(paramNodeName);
			// Clearing first keeps the workspace node as the only root, so it is always Nodes[0],
			// which every other method here indexes directly.
			TvwTree.Nodes.Clear();
			tNode.Tag = IDECommon.NodeTypes.WorkSpaceNode;
			tNode.ImageIndex = 0;
			tNode.SelectedImageIndex = 0;
			TvwTree.Nodes.Add(tNode);
			tNode.Expand();
			// Keeps the selected node highlighted while the tree does not have focus.
			TvwTree.HideSelection=false;
			

		}

		/// <summary>
		/// A paramActive of 0 marks the active project; any other value adds a plain project.
		/// </summary>
		public  void AddProjectNode(string paramNodeName, short paramParentIndex,  short paramActive)//uses the workspace node index as the parent node index to add a new project node
		{
			// The node text is the name plus two trailing spaces, so it never equals paramNodeName
			// exactly.
			TreeNode tNode=new TreeNode(paramNodeName + "  ");
			tNode.Tag = IDECommon.NodeTypes.ProjectNode;
			tNode.ImageIndex = 1;
			tNode.SelectedImageIndex = 1;
			if(paramActive==0)//specifies which project in the workspace node is the active project. 0 specifies the Active Project
			{
				tNode.NodeFont = new Font("MS Sans Sarif",8.25f,FontStyle.Bold);	
				frmMainMDI.instance.UpdateDebugMenuItems(IDEWorkSpace.SingleInstance.CurrentProjectIndex);
				
				// AddFileNode reads this flag, so it describes only the most recently added
				// project.
				activePrjFlag = true;//set the flag to true if the project is an active project
			}
			else
			{
				activePrjFlag = false;//set to false if not an Active Project
				
			}
			
			// New projects go at the end, so a project node's Index is its position in the
			// workspace; SetCurrentIndex relies on that order matching the workspace's project
			// order.
			TvwTree.Nodes[paramParentIndex].Nodes.Add(tNode);
			TvwTree.Nodes[paramParentIndex].Expand();
			
		}

        //update the selected node(projectnode) to have a directory node (node containing object files)
		public  void AddDirectoryNode(string ParamNodeName, short ParamProjectIndex) //Project Index = project node index within the workspace
		{
			TreeNode tNode=new TreeNode(ParamNodeName);
			tNode.Tag = IDECommon.NodeTypes.DirectoryNode;
			tNode.ImageIndex = 2;
			tNode.SelectedImageIndex = 2;
			// ParamProjectIndex counts project nodes under the workspace node; an index outside
			// that range throws.
			TvwTree.Nodes[IDECommon.TreeRootNode].Nodes[ParamProjectIndex].Nodes.Add(tNode);
			TvwTree.Nodes[IDECommon.TreeRootNode].Nodes[ParamProjectIndex].Expand();
		}

		//Update the selected Dir node to contain a FileNode
		public void AddFileNode(string ParamNodeName, short ParamProjectIndex, short ParamDirectoryIndex)//Projectindex= The project nodeindex and directoryIndex=Reference to directory node in the project workspace 
		{
			TreeNode tNode=new TreeNode(ParamNodeName);
			tNode.Tag = IDECommon.NodeTypes.FileNode;
			tNode.ImageIndex = 3;
			tNode.SelectedImageIndex = 3;			
			TvwTree.Nodes[IDECommon.TreeRootNode].Nodes[ParamProjectIndex].Nodes[ParamDirectoryIndex].Nodes.Add(tNode);
			
			// Only files added after an active project's node can expand their folder, and only
			// the folder whose text is exactly "Source Files".
			if(activePrjFlag)//if(flag==true) Expand() the tree and Update DirNode display
			{
				//currently we are storing the files in Directory Node (Source Files)
				if(TvwTree.Nodes[IDECommon.TreeRootNode].Nodes[ParamProjectIndex].Nodes[ParamDirectoryIndex].Text == "Source Files")
				{
					TvwTree.Nodes[IDECommon.TreeRootNode].Nodes[ParamProjectIndex].Nodes[ParamDirectoryIndex].Expand();
				}
			}
		}

		/// <summary>
		/// Removes the whole project subtree, whichever level of that project is selected.
		/// </summary>
		public  void RemoveProjectNode(IDECommon.NodeTypes ParamNodetype)
		{
			
			TreeNode tNode=null;

			tNode = TvwTree.SelectedNode;
			// With no selection this falls back to the first project, so at least one project node
			// must exist.
			if(tNode == null)
			{
				TvwTree.SelectedNode = TvwTree.Nodes[IDECommon.TreeRootNode].Nodes[0];
				tNode = TvwTree.Nodes[IDECommon.TreeRootNode].Nodes[0];
			}
			
			// Tags hold NodeTypes values, which are 0 to 3, so the byte conversion keeps them
			// distinct.
			switch(Convert.ToByte(tNode.Tag))
			{
				case (byte)IDECommon.NodeTypes.WorkSpaceNode: 
					break;
				case (byte)IDECommon.NodeTypes.ProjectNode:
					TvwTree.SelectedNode.Remove();
					break;
				case (byte)IDECommon.NodeTypes.DirectoryNode:
					// A directory's parent is its project node.
					TvwTree.SelectedNode.Parent.Remove();
					break;
				case (byte)IDECommon.NodeTypes.FileNode:
					// A file's grandparent is its project node.
					TvwTree.SelectedNode.Parent.Parent.Remove();
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Removes whatever node is selected, of any type; a selection is required.
		/// </summary>
		public void RemoveFileNode()
		{
			TreeNode trNode;
			trNode = TvwTree.SelectedNode;
			trNode.Remove();
		}

		private void TvwTree_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// Runs for keyboard selection as well as mouse clicks, so the workspace indexes follow
			// every selection change.
			SetCurrentIndex(TvwTree.SelectedNode);
		}

		private void TvwTree_DoubleClick(object sender, System.EventArgs e)
		{
			TreeNode tNode;
			tNode = TvwTree.SelectedNode;
			if(Convert.ToByte(tNode.Tag)==Convert.ToByte(IDECommon.NodeTypes.FileNode))
			{
				// The path comes from the file manager's current indexes, which SetCurrentIndex
				// has already set from this node.
				string tPath = GetCurrentProject().fileManager.GetSelectedFilePath();
				if(!File.Exists(tPath))
				{
					MessageBox.Show(tPath+" not found in the specified path","Mini IDE",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				}
				else
				{
					GetCurrentProject().fileManager.OpenSelectedFileForEditing();
					frmMainMDI.instance.UpdateMenuAfterWorkSpace();
				}
			}
		}

		//Determines the currently selected node and sets the current project, directory and file index
		//according to the position of the selected node in the tree
		private void SetCurrentIndex(TreeNode ParamNode)
		{
			switch(Convert.ToByte(ParamNode.Tag)) 
			{						
				case (byte)IDECommon.NodeTypes.WorkSpaceNode: 
					break;
				case (byte)IDECommon.NodeTypes.ProjectNode:
					GetWorkSpace().CurrentProjectIndex = (short)ParamNode.Index;
					break;
				case (byte)IDECommon.NodeTypes.DirectoryNode:
					GetWorkSpace().CurrentProjectIndex = (short)ParamNode.Parent.Index;
					// Choosing a directory leaves the current file index unchanged.
					GetFileManager().currentDirectoryIndex = (short)ParamNode.Index;
					break;
				case (byte)IDECommon.NodeTypes.FileNode:
					GetWorkSpace().CurrentProjectIndex = (short)ParamNode.Parent.Parent.Index;
					GetFileManager().currentDirectoryIndex = (short)ParamNode.Parent.Index;
					GetFileManager().currentFileIndex = (short)ParamNode.Index;
					break;
				default:
					break;
			}
		}

		private IDEFileManager GetFileManager()
		{
			return GetCurrentProject().fileManager;
		}

		private IDEProject GetCurrentProject()
		{
			// This is the current (selected) project, not necessarily the active one.
			return GetWorkSpace().ProjectInstance(IDEWorkSpace.SingleInstance.CurrentProjectIndex);			
		}

		private IDEWorkSpace GetWorkSpace()
		{
			return IDEWorkSpace.SingleInstance;			
		}

		//Shows the context menu for the node under the mouse
		private void TvwTree_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// The point is moved from tree coordinates to form coordinates because the menu is
			// shown relative to the form.
			Point pt = new Point(e.X, e.Y);
			TreeNode trN = TvwTree.GetNodeAt(pt);
			Point tPoint = TvwTree.PointToScreen(pt);
			Point localPoint = this.PointToClient(tPoint);

			if(trN != null)
			{
				SetCurrentIndex(trN);
				// A right click does not select a node by itself; selecting it here lets the menu
				// handlers act on the clicked node through SelectedNode.
				TvwTree.SelectedNode = trN; //Added for Current Project button in Standard Toolbar
				if(e.Button == MouseButtons.Right)
				{
					switch(Convert.ToByte(trN.Tag))
					{
						case (byte)IDECommon.NodeTypes.WorkSpaceNode:
							// An empty workspace path means no workspace is loaded, so create and
							// open are offered instead of project commands.
							if(IDEWorkSpace.SingleInstance.WorkSpacePath!=String.Empty)
							{
								// The menu is shared by all node types, so it is cleared before
								// each rebuild to keep items from piling up.
								treecontextMenu.MenuItems.Clear();
								treecontextMenu.MenuItems.Add("Add New Project",new EventHandler(AddNewProject));
								treecontextMenu.MenuItems.Add("Add Existing Project",new EventHandler(AddExistingProject));
								treecontextMenu.MenuItems.Add("Build Solution",new EventHandler(BuildSolution));

								treecontextMenu.Show(this, localPoint);
								break;
							}							

							treecontextMenu.MenuItems.Clear();

							//Createworkspace() and OpenWorkspace use the same events fir File/New and File/Open
							treecontextMenu.MenuItems.Add("Create New Workspace",new EventHandler(CreateWorkspace));
							treecontextMenu.MenuItems.Add("Open Existing Workspace",new EventHandler(OpenExistingWorkspace));
							//--------------------------------------------------------------------------------------------------

							treecontextMenu.Show(this, localPoint);
							break;

						case (byte)IDECommon.NodeTypes.ProjectNode:
							
							treecontextMenu.MenuItems.Clear();
							treecontextMenu.MenuItems.Add("Set as Active Project",new EventHandler(SetActiveProject));
							treecontextMenu.MenuItems.Add("Remove from WorkSpace",new EventHandler(RemoveProject));

							treecontextMenu.Show(this, localPoint);
							break;

						case (byte)IDECommon.NodeTypes.DirectoryNode:

							treecontextMenu.MenuItems.Clear();
							treecontextMenu.MenuItems.Add("Add New File",new EventHandler(AddNewFile));
							treecontextMenu.MenuItems.Add("Add Existing File",new EventHandler(OpenFile));														
							treecontextMenu.Show(this, localPoint);
							break;
                       
						case (byte)IDECommon.NodeTypes.FileNode:
							
							treecontextMenu.MenuItems.Clear();

							//OpenFileForEditing() use the same Event for edit file menu 
							treecontextMenu.MenuItems.Add("Edit File",new EventHandler(OpenFileForEditing));
							treecontextMenu.MenuItems.Add("Remove File",new EventHandler(RemoveFile));

							treecontextMenu.Show(this, localPoint);
							break;

						default:
							break;
					}
				}
			}
		}

		private void AddNewProject(object sender,EventArgs e)
		{
			frmMainMDI.instance.AddNewProject();			
		}


		private void CreateWorkspace(object sender,EventArgs e)
		{
			frmMainMDI.instance.NewWorkSpace();			
		}

		private void OpenExistingWorkspace(object sender,EventArgs e)
		{
			frmMainMDI.instance.OpenWorkSpace();
		}

		private void AddExistingProject(object sender, EventArgs e)
		{
			frmMainMDI.instance.AddExistingProject();
		}

		private void BuildSolution(object sender, EventArgs e)
		{
			IDEWorkSpace.SingleInstance.BuildSolution();
		}

		private void RemoveProject(object sender,EventArgs e)
		{
			frmMainMDI.instance.RemoveProject();
		}

		private void AddNewFile(object sender,EventArgs e)
		{
			frmMainMDI.instance.AddNewFile();
		}

		private void OpenFile(object sender,EventArgs e)
		{
			frmMainMDI.instance.OpenFile();
		}

		private void RemoveFile(object sender, EventArgs e)
		{
			frmMainMDI.instance.RemoveFile();
		}

		/// <summary>
		/// Does nothing unless the workspace already has a non-negative active index and at least
		/// one project.
		/// </summary>
		public void SetActiveProject(int paraActiveNodeIndex)
		{
			if(GetWorkSpace().ActiveProjectIndex >= 0)
			{
				if(GetWorkSpace().ProjectCount > 0)
				{
					frmMainMDI.instance.compilerLog.ClearMessages();//clear the compiler log
					GetWorkSpace().ActiveProjectIndex=(short)paraActiveNodeIndex;//Make the currently selected Node in the Treeview Active
					// Every project node is restyled, so exactly one ends bold with bActiveProj
					// set and the rest are reset.
					for(short i=0; i<TvwTree.Nodes[IDECommon.TreeRootNode].Nodes.Count; i++)
					{
						// A node's Index equals its loop position i, so this matches only the
						// project at paraActiveNodeIndex.
						if(TvwTree.Nodes[IDECommon.TreeRootNode].Nodes[i].Index==paraActiveNodeIndex)//if selected node's  project node ndex matches with paraActiveNodeIndex
						{
							TvwTree.Nodes[IDECommon.TreeRootNode].Nodes[i].NodeFont = new Font("MS Sans Sarif", 8.25f, FontStyle.Bold);//Set it as Active project and change the color of the active project
							GetWorkSpace().ProjectInstance(i).bActiveProj = true;
							frmMainMDI.instance.UpdateDebugMenuItems((short)paraActiveNodeIndex);
							// To update menu items according to the selected 
							// targeted micro controller.
							frmMainMDI.instance.UpdateHelpMenuItems((short)paraActiveNodeIndex);
						}
						else//specify that the selected node is not Active
						{
							TvwTree.Nodes[IDECommon.TreeRootNode].Nodes[i].NodeFont = new Font("MS Sans Sarif", 9, FontStyle.Regular);//Set back the previously Active Project as normal project (no active prj)
							GetWorkSpace().ProjectInstance(i).bActiveProj = false;
						}
					}
				}
			}
		}

		//Sets the active project
		private void SetActiveProject(object sender,EventArgs e)
		{
			// The menu that calls this is shown only for project nodes, so SelectedNode.Index is a
			// project index here.
			SetActiveProject(TvwTree.SelectedNode.Index);//make the current selected as active project
		}

		//Open the selected file (which nodeType is File) for editing/Viewing
		private void OpenFileForEditing(object sender,EventArgs e)
		{  
			TreeNode tNode=TvwTree.SelectedNode;
			if(Convert.ToByte(tNode.Tag)==Convert.ToByte(IDECommon.NodeTypes.FileNode))
			{
				GetCurrentProject().fileManager.OpenSelectedFileForEditing();
				frmMainMDI.instance.UpdateMenuAfterWorkSpace();
			}
		}
		
		//A public API to get Selected Node type. This is used to find
		//what node is currently selected in the Tree before generating
		//the Compiler and Target Settings Form.
		public IDECommon.NodeTypes GetselectedNodeType
		{
			get
			{
				// Throws when nothing is selected.
				return (IDECommon.NodeTypes) (TvwTree.SelectedNode.Tag);
			}
		}

		//The context menu that pops up when a user right clicks within the treeview
		private void treecontextMenu_Popup(object sender, System.EventArgs e)
		{
								
		}

		private void TvwTree_Click(object sender, System.EventArgs e)
		{
			
		}

		//To  change the currently selected treenode's text. Used to update the workspace treeview
		//when user changes the project name in the Compiler/Target Options.
		public void ChangeNodeText(string paraNdName, short paraPrjIndex, short paraDirIndex, short paraFileIndex)
		{
			// Any out-of-range index is swallowed and the tree is left unchanged.
			try
			{
				TvwTree.Nodes[IDECommon.TreeRootNode].Nodes[paraPrjIndex].Nodes[paraDirIndex].Nodes[paraFileIndex].Text = paraNdName;
			}
			catch(Exception)
			{
			}
		}	
	}//End of Public class frmTreeView
}
