/*
 * Builds a project-options dialog at run time from two XML definition files, one for the compiler
 * and one for the target, and writes the edited values back into the active project's variable
 * map. The constructor runs SettingsBuildGUI. That method loads the compiler file, sizes the form
 * and its controls from that file, and calls DisplayTabPages for it. It then reloads the same
 * XmlDocument from the target file and calls DisplayTabPages a second time. Each XML Group becomes
 * a tab page, and each control element becomes a label plus either a ComboBox or a TextBox, whose
 * Name is the key into VarMap. Range rules and option mappings ride in each control's Tag, where
 * ValidateInputs and btnApply_Click read them. Apply writes nothing unless every range-checked box
 * passes validation.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using static NormeMex.IDECommon;
using System.Globalization;
using NormeMex;

namespace NormeMex
{
    public class frmConfigDlg : System.Windows.Forms.Form
    {
	    #region Component Designer generated code

        /// <summary>
        /// Range rule attached to a Range text box's Tag: the format name plus min and max kept as
        /// raw strings. It is a value type, so reading it back out of Tag yields a copy. Changing
        /// that copy does not change the stored Tag.
        /// </summary>
        struct RangeProperties
        {
            public string format;
            public string min;
            public string max;
            public RangeProperties(string paraFormat,string paraMin,string paraMax)
            {
                format = paraFormat;
                min = paraMin;
                max = paraMax;
            }
        }

        #region constants
		/// <summary>
		/// Names of the optional size attributes on the compiler file's Variables node.
		/// </summary>
		private const string HEIGHT ="Height";
		private const string WIDTH="Width";
		/// <summary>
		/// Offsets of the first label inside a column on a tab page.
		/// </summary>
		private const int TopStart=15;
		private const int LeftStart=10;
		/// <summary>
		/// Vertical step between successive label-and-control pairs in one column.
		/// </summary>
		private const int HeightDiff=55;
		/// <summary>
		/// Gap between a label's top and the top of its input control below it.
		/// </summary>
		private const int LabelCtrlHeightDiff=20;
		private const int ControlHeight=20;
		/// <summary>
		/// Form size used when the compiler file gives no Height or Width attribute.
		/// </summary>
		private const int DefaultWinHeight=480;
		private const int DefaultWinWidth=624;
        /// <summary>
        /// Amounts subtracted from or added to the form and tab sizes to place the tab control and
        /// the Apply and Cancel buttons.
        /// </summary>
        private const int TabWidthCor = 50;
        private const int TabHeightCor = 100;
        private const int BtnApplyTopCor = 30;
        private const int BtnCancelTopCor = 30;
        private const int BtnApplyLeftCor = 250;
        private const int BtnCancelLeftCor = 120;
        private const int TabTopCor = 20;
        private const int TabLeftCor = 20;
        /// <summary>
        /// Text box widths. Groups with UpColCount or more columns get the narrower 180.
        /// </summary>
        private const int TextWidth3Cols = 180;
        private const int TextWidth2Cols = 200;
        /// <summary>
        /// Margin subtracted from each column's computed share of the tab width.
        /// </summary>
        private const int DiffTabSetandPage = 10;
        /// <summary>
        /// Extra left shift applied to every column after the first.
        /// </summary>
        private const int ColLeftAdj = 25;
        private const int UpColCount = 3;
		#endregion constants
		/// <summary>
		/// Base file names, without extension, of the compiler and target XML definitions loaded by
		/// SettingsBuildGUI.
		/// </summary>
		private string compilerName;
		private string targetName ;
        private System.Windows.Forms.Button btnApply;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.TabControl tabSetting;
        /// <summary>
        /// Stays true unless Apply validates and saves all values. Closing by Cancel, Escape or the
        /// window box therefore leaves it true.
        /// </summary>
        public bool isCancelled=true;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Set per group in DisplayTabPages and read by SetTextProperties, so every text box on one
        /// tab page gets the same width.
        /// </summary>
        private int textWidth=TextWidth2Cols;
        /// <summary>
        /// InitializeComponent must run first, because SettingsBuildGUI resizes the tab control and
        /// buttons it creates. The two names must also be stored before SettingsBuildGUI builds
        /// file paths from them. The title and the later lookups need an active project.
        /// </summary>
        public frmConfigDlg(string ParamCompilerName, string ParamTargetName)
        {
            // Required for Windows Form Designer support
            InitializeComponent();
            //Sets the title of the form to the project name
            this.Text = "Project Options - " +IDEWorkSpace.SingleInstance.ActiveProject.ProjectName;
            compilerName=ParamCompilerName;
            targetName=ParamTargetName ;
            SettingsBuildGUI();
        }
        
        /// <summary>
        /// Standard designer cleanup: the components container is disposed only on an explicit
        /// dispose, then the base form releases its own resources.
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

        #region Windows Designer Initilizations code
        /// <summary>
        /// Designer layout. The positions and sizes set here for the tab control, the buttons and
        /// the form are overwritten by SettingsBuildGUI. btnCancel is both the form's CancelButton
        /// and a Cancel DialogResult button, so pressing Escape closes through the same path.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmConfigDlg));
            this.tabSetting = new System.Windows.Forms.TabControl();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tabSetting
            // 
            this.tabSetting.Location = new System.Drawing.Point(32, 24);
            this.tabSetting.Name = "tabSetting";
            this.tabSetting.SelectedIndex = 0;
            this.tabSetting.Size = new System.Drawing.Size(664, 360);
            this.tabSetting.TabIndex = 0;
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(464, 395);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(88, 29);
            this.btnApply.TabIndex = 1;
            this.btnApply.Text = "&Apply";
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(592, 395);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(88, 29);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmConfigDlg
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(730, 453);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.tabSetting);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmConfigDlg";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Project Options";
            this.ResumeLayout(false);
        }
        #endregion
        #endregion

        #region Functions which create the UI and add controls to it 

        /*******Opens the compiler and target xml files. 
         * Calls DisplayTabPages to display the contents in the xml file.***/
        private void SettingsBuildGUI()
        {
            // The single document object is reused for both files. Each Load replaces the previous
            // contents.
            XmlNode node;
            XmlDocument doc = new XmlDocument();
            try
            {
                // Path is the application folder plus Compiler\<name>.xml. A missing file throws
                // and ends up in the catch below.
                XmlTextReader reader = new XmlTextReader(Common.AppPath() + "\\Compiler\\" + compilerName + ".xml");
                // With no resolver, external resources such as DTDs referenced by the file are not
                // fetched while loading.
                reader.XmlResolver = null;
                doc.Load(reader);
                // Only the compiler file's Variables node supplies the form size. The target file
                // does not affect layout.
                node = doc.SelectSingleNode("/Compilerdef/Variables");
                if (Common.AttributeExists(node, HEIGHT))
                {
                    // Convert.ToInt32 throws on a non-numeric attribute. The catch logs the error
                    // and the dialog stays at its designer layout.
                    this.Height = Convert.ToInt32(node.Attributes[HEIGHT].Value.Trim());
                }
                else
                {
                    this.Height = DefaultWinHeight;
                }
                if (Common.AttributeExists(node, WIDTH))
                {
                    this.Width = Convert.ToInt32(node.Attributes[WIDTH].Value.Trim());
                }
                else
                {
                    this.Width = DefaultWinWidth;
                }
                //Setting coordinates and size of tab setting control
                this.tabSetting.Top= TabTopCor;
                this.tabSetting.Left = TabLeftCor;
                // Example with the defaults 624x480: the tab control becomes 574x380 at (20,20).
                this.tabSetting.Width = this.Width - TabWidthCor;
                this.tabSetting.Height = this.Height - TabHeightCor;
                //Setting coordinates and size of buttons - Apply and Cancel
                this.btnApply.Top = this.tabSetting.Height + BtnApplyTopCor;
                this.btnCancel.Top = this.tabSetting.Height + BtnCancelTopCor;
                this.btnApply.Left = this.tabSetting.Width - BtnApplyLeftCor;
                this.btnCancel.Left = this.tabSetting.Width - BtnCancelLeftCor;
                // Compiler groups are added first, so their tabs appear before the target tabs.
                DisplayTabPages(doc, reader,IDECommon.Settings.CompilerSetting);
                reader.Close();
                reader = new XmlTextReader(Common.AppPath() + "\\Target\\" + targetName + ".xml");
                reader.XmlResolver = null;
                doc.Load(reader);
                // Same builder, but reading from the /Target root instead of /Compilerdef.
                DisplayTabPages(doc, reader, IDECommon.Settings.TargetSetting);
                reader.Close();
            }
            catch (Exception ex)
            {
                // Any failure is reported to the main window's compiler log: missing file, bad
                // XML, a missing required attribute, or a variable name absent from VarMap. Tab
                // pages already added stay on the dialog, and the remaining groups are not built.
                frmMainMDI.instance.compilerLog.LogMessage(ex.Message, true);
            }
        }

        /******Reads the xml file and dynamically adds controls onto the tab space*****/            
        public void DisplayTabPages(XmlDocument ParamDoc, XmlTextReader Paramreader,IDECommon.Settings paramSetting)
        {
            // Reset for each control element so that attributes from one control do not leak into
            // the next.
            string strFormat, strMin, strMax, strDefaultText;
            int textControlHeight = 0;
            int textControlLeft = 0;
            int controlWidth;
            int colCount;
            string value;
            int count;
            strDefaultText=value="";
            // Every Name used in the XML must exist in this map. A missing key gives null, and
            // reading varValue from it throws, which aborts the build.
            Hashtable Variables = IDEWorkSpace.SingleInstance.ActiveProject.VarMap;
            XmlNodeList GroupNode=null;
            //If we call teh function is invoked with CompilerSetting then Compiler setting are shown else target setting
            //are shown
            if(paramSetting==IDECommon.Settings.CompilerSetting)
            {
                // Compiler and target files share the same layout below their differing root
                // elements.
                GroupNode = ParamDoc.SelectNodes("/Compilerdef/Variables/Group");
            }
            else
            {
                GroupNode = ParamDoc.SelectNodes("/Target/Variables/Group");
            }
            foreach (XmlNode Pagegroup in GroupNode)
            {
                //Creates a tab page
                TabPage tpGroup = new TabPage();
                //Sets the name of the tab
                tpGroup.Text = Pagegroup.Attributes["Text"].Value;
                //Add all the component in the "Group" tag as controls on the tab page
                //Each "Group" in the XML files represents a tab page. The attributes of the "Group" 
                //tag represent the attributes of the tabpage like name, width, height etc
                colCount = Pagegroup.ChildNodes.Count;
                //To find out whether width was specified or not
                //if Width is not mentioned then label goes off the screen
                //To reduce the width if no of cols >=3
                count = 0;
                // Example: a group with three columns gets 180-pixel text boxes, and one with two
                // gets 200.
                if (Pagegroup.ChildNodes.Count >= UpColCount)
                {
                    textWidth = TextWidth3Cols;
                }
                else
                {
                    textWidth = TextWidth2Cols;
                }
                foreach (XmlNode Column in Pagegroup)
                {
                    //if Width is mentioned then it us taken as the width fort the tab page
                    //For Multiple column, the width is the width of the tabpage/No of Cols
                    if (Common.AttributeExists(Column, WIDTH))
                    {
                        // An explicit Width on a column overrides the even split. int.Parse throws
                        // on a bad value.
                        controlWidth = int.Parse(Column.Attributes[WIDTH].Value);
                    }
                    else
                    {
                        // Example: tab width 574 with 3 columns gives 574/3 = 191 (integer
                        // division), minus 10, so each column is 181 wide.
                        controlWidth = (tabSetting.Width) / (colCount) - DiffTabSetandPage;
                    }
                    //Setting the position of the next control
                    //all controls are first added in the first column and then
                    //controls are added to the next column
                    textControlHeight = TopStart;
                    // With width 181, column lefts are 10, then 10+181+25 = 216, then 10+362+25 =
                    // 397.
                    textControlLeft = LeftStart + controlWidth * (count);
                    if(count >0)
                    {
                        textControlLeft+=ColLeftAdj;
                    }

                    foreach (XmlNode Control in Column)
                    {
                        strFormat =strMin= strMax = string.Empty;
                        //Fetching the attributes of the Text tag:Optionm,TextBox or HelpButton
                        value = strDefaultText="";
                        // Only Text (the label caption) and Name (the VarMap key and control name)
                        // are captured from the control element.
                        for (int i = 0; i < Control.Attributes.Count; i++)
                        {
                            switch (string.Intern(Control.Attributes[i].Name))
                            {
                                case "Text":
                                    //If type is Text/Option/HelpButton these gets the atrribute
                                    //Text: which is to be displayed in the UI
                                    strDefaultText = Control.Attributes[i].Value;
                                    break;
                                case "Name":
                                    //Get the name for the textbox/optionlist 
                                    value = Control.Attributes[i].Value;
                                    break;
                                case "Default":
                                    break;
                                case "Value":
                                    //Value to be displayed in the Text/Option type control
                                    break;
                                default:
                                    break;
                            }
                        }
                        //If there is a child node then check for the type:whether it is an option or 
                        //Textbox
                        if (Control.ChildNodes.Count > 0)
                        {
                            // Only the first child decides the control kind. Any further children
                            // are not read.
                            XmlNode Element = Control.ChildNodes[0];
                            //If first child node  is an option list 
                            //else it is a range then textbox will be added
                            switch (string.Intern(Element.Name))
                            {
                                case "Options":
                                    // The label sits at the current row, and the combo is placed
                                    // LabelCtrlHeightDiff pixels below it in the same column.
                                    Label lblOption = new Label();
                                    SetLabelProperties(lblOption, strDefaultText, textControlHeight,
                                                                                    textControlLeft);
                                    ComboBox cmbOption = new ComboBox();
                                    // DropDownList stops free typing, so the selection always
                                    // comes from the listed options.
                                    cmbOption.DropDownStyle = ComboBoxStyle.DropDownList;
                                    SetComboProperties(cmbOption, value, textControlHeight, textControlLeft);
                                    // Maps each option's display text to the value stored in
                                    // VarMap. btnApply_Click uses it to translate the selection
                                    // back.
                                    NameValueCollection Var = new NameValueCollection();
                                    // The row advances once for the whole combo, whatever the
                                    // number of options.
                                    textControlHeight += HeightDiff;
                                    foreach (XmlNode Option in Element)
                                    {
                                        if (Option.Name == "Option")
                                        {
                                            cmbOption.Items.Add(Option.Attributes["Text"].Value);
                                            Var.Add(Option.Attributes["Text"].Value, Option.Attributes["Value"].Value);
                                            // The first option is preselected, so the combo shows
                                            // a choice even when no option matches the project's
                                            // current value.
                                            if (cmbOption.Items.Count == 1)
                                            {
                                                cmbOption.SelectedIndex = 0;
                                            }
                                            // Compares the project's stored value with the trimmed
                                            // option Value. If it matches, that option's text
                                            // replaces the default selection. If several match,
                                            // the last one wins.
                                            if (((IDEVar)Variables[cmbOption.Name]).varValue == (Option.Attributes["Value"].Value).Trim())
                                            {
                                                cmbOption.Text = Option.Attributes["Text"].Value;
                                            }
                                        }
                                        else
                                        {
                                            // Any child other than Option aborts building the
                                            // whole file. The exception propagates to the catch in
                                            // SettingsBuildGUI.
                                            throw new Exception("Expecting attribute Option in Options" +
                                                    "(Line no. " + Paramreader.LineNumber + ")");
                                        }
                                    }
                                    //Associates the hash table with tag
                                    //Hash Table contains combination of (Name-Value) for 
                                    //in the options list
                                    cmbOption.Tag = Var;
                                    tpGroup.Controls.Add(lblOption);
                                    tpGroup.Controls.Add(cmbOption);
                                    cmbOption = null;
                                    lblOption = null;
                                    break;
                                case "Range":
                                    //if it is a range then some more information needs to be fetched
                                    //it has 3 parameters:Format,Min and Max
                                    strFormat = string.Empty;
                                    strMax = strMin = string.Empty;
                                    // A missing Format means the range is checked as hex
                                    // (DotNetHexFormat). A missing Min means "0". A missing Max
                                    // leaves the string empty, which means no upper bound.
                                    if (Common.AttributeExists(Element, "Format"))
                                        strFormat = Element.Attributes["Format"].Value;
                                    else
                                        strFormat = DotNetHexFormat;
                                    if (Common.AttributeExists(Element, "Min"))
                                        strMin = Element.Attributes["Min"].Value;
                                    else
                                        strMin = "0";
                                    if (Common.AttributeExists(Element, "Max"))
                                        strMax = Element.Attributes["Max"].Value;
                                    Label lblRange = new Label();
                                    SetLabelProperties(lblRange, strDefaultText,
                                                                                    textControlHeight, textControlLeft);
                                    TextBox txtRange = new TextBox();
                                    SetTextProperties(txtRange, value, textControlHeight,
                                                                               textControlLeft);
#region WELVAVEL:Range Create the "format" min and max structure and add it to the tag of the textbox ***

                                    // A non-null Tag marks this text box for range checking in
                                    // ValidateInputs.
                                    txtRange.Tag = new RangeProperties(strFormat, strMin,
                                                                                        strMax);
#endregion
                                    // Range boxes show the stored value as is, while plain boxes
                                    // below undo doubled backslashes. Apply doubles backslashes
                                    // for every text box either way.
                                    txtRange.Text = ((IDEVar)Variables[txtRange.Name]).varValue;
                                    textControlHeight += HeightDiff;
                                    tpGroup.Controls.Add(lblRange);
                                    tpGroup.Controls.Add(txtRange);
                                    lblRange = null;
                                    txtRange = null;
                                    break;
                                default:
                                    break;
                            }
                        }
                        else
                        {
                            //Default type:no format or range specified
                            Label lblRange = new Label();
                            SetLabelProperties(lblRange, strDefaultText, textControlHeight,
                                                                            textControlLeft);
                            TextBox txtRange = new TextBox();
                            SetTextProperties(txtRange, value, textControlHeight, textControlLeft);
                            // A null Tag makes ValidateInputs skip this box entirely.
                            txtRange.Tag = null;
                            // The map stores each backslash doubled. Example: a stored C:\\tools
                            // is shown as C:\tools, and Apply doubles it back when saving.
                            txtRange.Text = ((IDEVar)Variables[txtRange.Name]).varValue.Replace("\\\\","\\");
                            textControlHeight += HeightDiff;
                            tpGroup.Controls.Add(lblRange);
                            tpGroup.Controls.Add(txtRange);
                            lblRange = null;
                            txtRange = null;
                        }
                    }
                    // Moves the next column one column width to the right.
                    count++;
                }
                // The page is attached only after all of its columns are built. If building throws
                // partway through, this group's page is not added.
                tabSetting.TabPages.Add(tpGroup);
            }
        }
        
        /// <summary>
        /// Formats a missing-attribute message using the reader's current line number.
        /// </summary>
        private string ExceptionString(string ParamAttribute,string ParamElement,XmlTextReader ParamXmlReader)
        {
            return "Expecing attribute " +ParamAttribute+" in "+ParamElement+
                                    "(Line no. " + ParamXmlReader.LineNumber + ")";
        }

        private void SetLabelProperties(Label paramLabel,string ParamText,int top,int left)
        {
            paramLabel.Text = ParamText;
            // Sizes the label to fit its text, so a long caption is not clipped to a default
            // width.
            paramLabel.Width = paramLabel.PreferredWidth;
            paramLabel.Height = paramLabel.PreferredHeight;
            paramLabel.Top = top;
            paramLabel.Left=left;
        }
        private void SetComboProperties(ComboBox paramCombo, string ParamName,int top, int left)
        {
            // The control's Name becomes the VarMap key that Apply later writes to.
            paramCombo.Name = ParamName;
            paramCombo.Top = top + LabelCtrlHeightDiff;
            paramCombo.Left = left;
        }
        private void SetTextProperties(TextBox paramText, string ParamName, int top, int left)
        {
            // Width comes from the group-level textWidth, which is chosen from the group's column
            // count.
            paramText.Width=this.textWidth;
            paramText.Name = ParamName;
            paramText.Top = top + LabelCtrlHeightDiff;
            paramText.Left = left;
        }
        /// <summary>
        /// Walks every text box on every tab page that has a RangeProperties Tag and non-blank
        /// text. At the first failure it switches to that tab, shows a message, focuses the box and
        /// returns false. Combos, untagged boxes and blank boxes always pass.
        /// </summary>
        private bool ValidateInputs()
        {
            Int64 value = 0;
            Int64 max;
            Int64 min;
            max = min = value;
            for (int tabPage = 0; tabPage < tabSetting.TabPages.Count; tabPage++)
            {
                foreach (Control ctrl in tabSetting.TabPages[tabPage].Controls)
                {
#region VALIDATE THE TEXTBOX AND CHECK THE RANGE
                    
                    if (ctrl is TextBox)
                    {
                        if (ctrl.Tag != null)
                        {
                            if (ctrl.Text.Trim() != string.Empty)
                            {
                                    // A Format attribute given but empty skips the check for this
                                    // box.
                                    if (((RangeProperties)ctrl.Tag).format != string.Empty)
                                    {
                                        RangeProperties rangeProperties=((RangeProperties)ctrl.Tag);
                                        // The hex format name is matched without regard to case
                                        // and surrounding spaces.
                                        if (rangeProperties.format.Trim().ToLower() == DotNetHexFormat.ToLower())
                                        {
                                            try
                                            {
                                                /*0x sre always interpreted as a Hex value*/
                                                if (ctrl.Text.IndexOf("0x") != -1)
                                                {
                                                    // Example: 0x1F becomes 1F and then 31. Every 0x in
                                                    // the text is removed before parsing.
                                                    value = Int64.Parse(ctrl.Text.Replace("0x", ""), NumberStyles.HexNumber);
                                                }
                                                else
                                                {
                                                    //If hex tag(0x) is not set it will always be intrepreted as decimal
                                                    value = Int64.Parse(ctrl.Text, NumberStyles.Number);
                                                    // Example: typing 255 parses as decimal and rewrites
                                                    // the box to 0xFF. The text stays changed even if a
                                                    // later range check fails.
                                                    ctrl.Text = "0x" + value.ToString("X");
                                                }
                                                // Bounds in hex format are always read as hex.
                                                // Example: Min "10" means 16.
                                                min = Int64.Parse(rangeProperties.min.Replace("0x", ""), NumberStyles.HexNumber);
                                                // With no Max, max keeps its starting value, and
                                                // only the lower-bound check below applies.
                                                if (rangeProperties.max != string.Empty)
                                                {

                                                    max = Int64.Parse(rangeProperties.max.Replace("0x", ""), NumberStyles.HexNumber);
                                                }
                                            }
                                            catch (System.FormatException)
                                            {
                                                // Parse failure on the entry or on either bound from
                                                // the XML: report it on the offending tab.
                                                tabSetting.SelectedIndex = tabPage;
                                                MessageBox.Show(ctrl.Name + " contains illegal value", ctrl.Name, MessageBoxButtons.OK,
                                                    MessageBoxIcon.Exclamation);
                                                ctrl.Focus();
                                                return false;
                                            }
                                            catch (OverflowException)
                                            {
                                                // The entry or a bound does not fit in a signed
                                                // 64-bit value.
                                                tabSetting.SelectedIndex = tabPage;
                                                MessageBox.Show(ctrl.Name + ": Data OverFlow", ctrl.Name, MessageBoxButtons.OK,
                                                    MessageBoxIcon.Exclamation);
                                                ctrl.Focus();
                                                return false;
                                            }

                                        }
                                        else
                                        {
                                            try
                                            {
                                                // Decimal entries parse with the current culture's
                                                // number rules.
                                                value = Int64.Parse(ctrl.Text, System.Globalization.NumberStyles.Number);
                                                min = Int64.Parse(rangeProperties.min, System.Globalization.NumberStyles.Number);
                                                if (rangeProperties.max == string.Empty)
                                                {
                                                    // No Max becomes long.MaxValue, so the inclusive
                                                    // two-sided check below runs. This change is made on
                                                    // the local copy and leaves the Tag's empty Max as
                                                    // it was.
                                                    rangeProperties.max = long.MaxValue.ToString();
                                                }
                                                max = Int64.Parse(rangeProperties.max, System.Globalization.NumberStyles.Number);
                                            }
			                                catch(System.FormatException){
				                                tabSetting.SelectedIndex = tabPage;
				                                MessageBox.Show(ctrl.Name+ " contains illegal value",ctrl.Name,MessageBoxButtons.OK,
				                                                                                MessageBoxIcon.Exclamation);
                                                ctrl.Focus();
				                                return false;
			                                }
			                                catch(OverflowException ){
                                                tabSetting.SelectedIndex = tabPage;
				                                MessageBox.Show(ctrl.Name+": Data OverFlow",ctrl.Name,MessageBoxButtons.OK,
				                                    MessageBoxIcon.Exclamation);
                                                ctrl.Focus();
				                                return false;
			                                }
                                        }
                                        if (rangeProperties.max != string.Empty)
                                        {
                                            // Both bounds are inclusive. Example: with min 1 and
                                            // max 10, 10 is accepted and 11 is rejected.
                                            if (!(value >= min && value <= max))
                                            {
                                                tabSetting.SelectedIndex = tabPage;
                                                MessageBox.Show(ctrl.Name + " is not within the range", ctrl.Name, MessageBoxButtons.OK,
                                                    MessageBoxIcon.Exclamation);
                                                ctrl.Focus();
                                                return false;
                                            }
                                        }
                                        else
                                        {
                                            // Only hex ranges with no Max reach this
                                            // lower-bound-only branch.
                                            if (value < min)
                                            {
                                                tabSetting.SelectedIndex = tabPage;
                                                MessageBox.Show(ctrl.Name + " is not within the range", ctrl.Name, MessageBoxButtons.OK,
                                                    MessageBoxIcon.Exclamation);
                                                ctrl.Focus();
                                                return false;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                   
#endregion TEXTBOX VALIDATION
                }
            }
            // Reached when every checked box passed, including boxes left blank.
            return true;
        }
        #endregion
        /***********Saves the value of the combo/textbox in the Variables hash table of the class
         * **********Event handler for button "Apply"*/
		private void btnApply_Click(object sender, System.EventArgs e)
		{
            // The wait cursor is reset at the end on every path, including failed validation.
            this.Cursor=Cursors.WaitCursor;
            //First check if inputs are valid do not update the hash table even if one input is invalid
            if (ValidateInputs())
            {
                try
                {
                    Hashtable Variables = IDEWorkSpace.SingleInstance.ActiveProject.VarMap;
                    string value = string.Empty;
                    for (int tabPage = 0; tabPage < tabSetting.TabPages.Count; tabPage++)
                    {
                        foreach (Control ctrl in tabSetting.TabPages[tabPage].Controls)
                        {
                            if (ctrl is TextBox)
                            {
                                // The box text is compared in its stored form, with backslashes
                                // doubled and spaces trimmed. Only a real difference marks the
                                // project changed, but every box is written back trimmed.
                                if (((IDEVar)Variables[ctrl.Name]).varValue.Trim() != (ctrl.Text.Replace("\\","\\\\")).Trim())
                                {
                                    SettingChanged();
                                }
                                ((IDEVar)Variables[ctrl.Name]).varValue = ctrl.Text.Replace("\\", "\\\\").Trim();
                            }
                            else if (ctrl is ComboBox)
                            {
                                //Extract the value from the Hashtable Var and Appropriatly insert teh Name-value
                                //pair in the Variables table
                                ComboBox combo = (ComboBox)ctrl;
                                // The caption-to-value mapping placed in Tag by DisplayTabPages.
                                NameValueCollection mappings = (NameValueCollection)combo.Tag;

                                // Finds the selected caption among the mapping keys and takes the
                                // first matching stored value.
                                for (int i = 0; i < mappings.Count; i++)
                                {
                                    if (mappings.GetKey(i) == (string)combo.SelectedItem)
                                    {
                                        value = mappings[i];
                                        break;
                                    }
                                }
                                //if value has been changed set the flag to true.
                                if (((IDEVar)Variables[ctrl.Name]).varValue.Trim() != value.Trim())
                                {
                                    SettingChanged();
                                }
                                ((IDEVar)Variables[ctrl.Name]).varValue = value;
                            }
                        }
                    }
                    // Set only after every control has been written, so a thrown exception leaves
                    // the flag true.
                    isCancelled = false;
                    this.Close(); 
                }
                catch (Exception ex)
                {
                    // If a write fails partway, values already written stay in VarMap. The dialog
                    // remains open so the user can retry or cancel.
                    frmMainMDI.instance.compilerLog.LogMessage(ex.Message, true);
                    this.Cursor = Cursors.Arrow;
                }
            }
            this.Cursor = Cursors.Arrow;
            
		}

        /*****************set changed to true*************/
        private void SettingChanged()
        {
            // Raises the active project's change flag. Nothing in this dialog ever clears it.
            IDEWorkSpace.SingleInstance.ActiveProject.settingChnged = true;
        }



		/// <summary>
		/// Escape also reaches this handler through CancelButton. The flag is reset to true even if
		/// Apply had set it false earlier.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
            isCancelled= true;
            this.Close();
		}
	}
}
