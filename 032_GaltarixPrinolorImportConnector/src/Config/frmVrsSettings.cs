/*
 * Lets the user edit a destination's VRSParameters in a property grid, try them on a sample image,
 * and save them back. The constructor copies the destination's parameters into a working copy,
 * vrsSettings, and the grid edits only that copy. SaveCurrentConfiguration is the one place that
 * copies it back and saves the ConfigInfo. Testing builds a settings string, runs VRSProcessor on
 * a temp copy of the opened image, and shows the source on the left and the output on the right,
 * marking pages the result reports as blank. Conditional attributes on the parameter properties
 * enable or disable grid rows as values change, keyboard shortcuts call the same actions as the
 * navigation links, and every temp file is recorded and deleted when the form closes.
 */
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraNavBar;
using DevExpress.XtraVerticalGrid.Rows;
using Galtarix.Common.DORVOLINLog;
using Galtarix.PRINOLOR.ImportConnector.Config.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Windows.Forms;
using System.Xml;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    /// <summary>
    /// The fields below hold the state shared by the open, test, paging and profile actions, so the
    /// order of those actions matters. Open sets the input paths, TestCurrentSettings fills
    /// processedFiles and _blankPages, and paging reads both.
    /// </summary>
    public class frmVrsSettings : Form
    {
        /// <summary>
        /// Receives test failures and temp files that could not be deleted during cleanup.
        /// </summary>
        private Galtarix.Common.DORVOLINLog.Logger _logger = Galtarix.Common.DORVOLINLog.Logger.GetLoggerInstance(typeof(frmVrsSettings));
        /// <summary>
        /// Filled by InitShortCuts. The KeyDown handler walks this list in order and runs the first
        /// entry that matches.
        /// </summary>
        private List<ShortCut> _shortCuts = new List<ShortCut>();
        /// <summary>
        /// Set to true by SaveCurrentConfiguration and never set back to false in this form.
        /// </summary>
        private bool _isDirty;
        /// <summary>
        /// The configuration object whose SaveConfig writes the edited parameters to storage.
        /// </summary>
        private ConfigInfo _config;
        /// <summary>
        /// Keys are 1-based page numbers from the last test run, matching the viewer's Page
        /// property; the value repeats the key. It is null until Open or a test creates it, and
        /// each of those replaces it with an empty dictionary.
        /// </summary>
        private Dictionary<int, int> _blankPages;
        /// <summary>
        /// One Font per style, reused by RecordCellStyle instead of creating a Font on every cell
        /// paint. The fonts are disposed in Dispose.
        /// </summary>
        private Dictionary<FontStyle, Font> _cellFonts = new Dictionary<FontStyle, Font>();
        /// <summary>
        /// Its VRSParams hold the persisted values. The close check compares them with vrsSettings,
        /// and a save copies vrsSettings into them.
        /// </summary>
        private DestinationConfig _destinationConfiguration;
        /// <summary>
        /// Remembers the file-type filter chosen in the last Open dialog so the next dialog starts
        /// on the same type. It starts at 0.
        /// </summary>
        private int filterIndex;
        /// <summary>
        /// Output files of the last test, sorted by name. When the output format is not
        /// RetainFormat, the file at index page-1 is shown for that page.
        /// </summary>
        private string[] processedFiles;
        /// <summary>
        /// Loaded in the Shown handler, so it is null while the constructor runs.
        /// </summary>
        private VRSProfiles _vrsProfiles;
        /// <summary>
        /// Temp path passed to the processor as the output, built from "VRS-out-" plus the output
        /// extension.
        /// </summary>
        private string outputImagePath = string.Empty;
        /// <summary>
        /// Temp copy of the chosen file. This copy, not the original, is what the viewer and the
        /// processor read.
        /// </summary>
        private string inputImagePath = string.Empty;
        /// <summary>
        /// Path the user picked. Only its extension is used later, to choose the output extension
        /// when the format is retained.
        /// </summary>
        private string inputOriginalPath = string.Empty;
        /// <summary>
        /// Every temp input and output file created by this form, deleted in FormClosed. An entry
        /// can appear more than once.
        /// </summary>
        private List<string> processedFilesCleanUp = new List<string>();
        /// <summary>
        /// Working copy bound to the property grid. Edits stay here until they are saved.
        /// </summary>
        private VRSParameters vrsSettings = new VRSParameters();

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList imageList1;
        private NavbarControlEx navBarControl1;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroupFile;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroupView;
        private DevExpress.XtraNavBar.NavBarItem navBarItemReload;
        private DevExpress.XtraNavBar.NavBarItem navBarItemOpen;
        private DevExpress.XtraNavBar.NavBarItem navBarItemSave;
        private DevExpress.XtraNavBar.NavBarItem navBarItemLoadFromProfile;
        private DevExpress.XtraNavBar.NavBarItem navBarItemSaveToProfile;
        private DevExpress.XtraNavBar.NavBarItem navBarItemExit;
        private DevExpress.XtraNavBar.NavBarItem navBarItemFullPage;
        private DevExpress.XtraNavBar.NavBarItem navBarItemPageOriginal;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroupAction;
        private DevExpress.XtraNavBar.NavBarItem navBarItemTestSettings;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private DevExpress.XtraVerticalGrid.PropertyGridControl propertyGridControl1;
        private DevExpress.XtraNavBar.NavBarItem navBarItemZoomHeight;
        private DevExpress.XtraNavBar.NavBarItem navBarItemZoomWidth;
        private DevExpress.XtraNavBar.NavBarItem navBarItemDeleteProfile;
        private System.Windows.Forms.TextBox txtResult;
        private System.Windows.Forms.TextBox txtManual;
        private DevExpress.XtraNavBar.NavBarItem navBarItemPageNext;
        private DevExpress.XtraNavBar.NavBarItem navBarItemPagePrev;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPageVRSSettings;
        private System.Windows.Forms.TabPage tabPageVRSResult;
        private System.Windows.Forms.TabPage tabPageVRSManual;
        private AxKViewLib.AxKView axKView1;
        private AxKViewLib.AxKView axKView2;
        private System.Windows.Forms.ToolTip toolTip1;
        private DevExpress.Utils.ToolTipController toolTipController1;
        private DevExpress.XtraNavBar.NavBarItem navBarItemHelp;
        private System.Windows.Forms.TextBox txtBlankRight;
        private System.Windows.Forms.TextBox txtBlankLeft;

        /// <summary>
        /// Lets the caller tell whether the configuration was saved at least once while this window
        /// was open.
        /// </summary>
        public bool IsDirty
        {
            get { return _isDirty; }
        }

        #region Form related coding
        public frmVrsSettings(DestinationConfig destinationConfiguration, ConfigInfo configuration)
        {
            // The working copy is filled before InitializeComponent, so the grid is built around
            // values that already match the destination.
            _config = configuration;
            _destinationConfiguration = destinationConfiguration;
            // Create a clone of the VRS Settings
            Config.Util.CopyTo(_destinationConfiguration.VRSParams, this.vrsSettings);
            InitializeComponent();
            if (!Brand.BrandProviderRegistry.IsPRINOLOR)
            {
                this.Icon = Properties.Resources.Icon;
            }
            // Replaces the designer placeholder text with one that names the product through the
            // brand provider.
            this.txtBlankRight.Text = string.Format("This page has been detected as blank. {0} removes such pages before import.", Brand.BrandProviderRegistry.Instance().GetProductShortName());
            // A default editor for Int32 cells with range 0 to 255. It applies only to Int32 cells
            // that have no editor of their own; CreatePropertyGridRows gives each Int32 row its
            // own spin editor.
            RepositoryItemSpinEdit spinEdit = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            spinEdit.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            spinEdit.IsFloatValue = false;
            spinEdit.MaxValue = 255;
            spinEdit.MinValue = 0;
            spinEdit.EditMask = "##0";
            this.propertyGridControl1.DefaultEditors.Add(typeof(System.Int32), spinEdit);
            // Rows are built by hand before AutoGenerateRows is turned off and the object is
            // bound. Binding then fills these rows by field name instead of adding one row per
            // public property.
            this.CreatePropertyGridRows();
            this.propertyGridControl1.AutoGenerateRows = false;
            // Tie into property grid control
            this.propertyGridControl1.SelectedObject = vrsSettings;
            // Runs before InitShortCuts, because the shortcut keys are taken from the same
            // resource captions.
            LocalizeForm();
            // Create texts and events for shortcuts and help
            InitShortCuts();

            // Both viewers start closed, so nothing is shown until an image is opened.
            axKView1.Action = KViewLib.enumAction.VIEWER_ACTION_CLOSE;
            axKView2.Action = KViewLib.enumAction.VIEWER_ACTION_CLOSE;
            // The tab with the generated settings text is taken out of view. txtManual is still
            // filled on every test run.
            this.tabControl1.TabPages.Remove(this.tabPageVRSManual);

            //Enable or disable rows depending on current value and conditional attributes
            foreach (PropertyInfo prop in typeof(VRSParameters).GetProperties())
            {
                // Initial pass that disables rows whose conditions fail for the loaded values.
                // Later changes are handled by ReverseLookupCondition.
                EnablePropertygridRow(prop.Name);
            }
        }

        /// <summary>
        /// Builds four category rows, then adds an EditorRow for each VRSParameters property that
        /// has a DescriptionAttribute. The row's field name is the property name, and its caption
        /// is the resource string whose key is the description text. The editor is picked by
        /// property type, and the row is placed under the category whose key matches the property's
        /// CategoryAttribute. A row whose category matches none of the four keys is created but
        /// never added to the grid.
        /// </summary>
        private void CreatePropertyGridRows()
        {
            CategoryRow catGeneral = new CategoryRow(Resources.VRSParameterCategoryGeneral);
            CategoryRow catColor = new CategoryRow(Resources.VRSParameterCategoryColor);
            CategoryRow catBOOR = new CategoryRow(Resources.VRSParameterCategoryBOOR);
            CategoryRow catFile = new CategoryRow(Resources.VRSParameterCategoryFile);
            this.propertyGridControl1.Rows.Add(catGeneral);
            this.propertyGridControl1.Rows.Add(catColor);
            this.propertyGridControl1.Rows.Add(catBOOR);
            this.propertyGridControl1.Rows.Add(catFile);
            // Add a row for each property and with a locaized description
            foreach (PropertyInfo propInfo in typeof(VRSParameters).GetProperties())
            {
                EditorRow vrsParamRow = null;
                Console.WriteLine(propInfo.Name);
                object[] descriptions = propInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);
                VRSParameterAttribute[] categories = (VRSParameterAttribute[])propInfo.GetCustomAttributes(typeof(VRSParameterAttribute), false);

                if (descriptions != null && descriptions[0] != null)
                {
                    vrsParamRow = new EditorRow(propInfo.Name);
                    vrsParamRow.Properties.Caption = Resources.ResourceManager.GetString(((DescriptionAttribute)descriptions[0]).Description);
                }
                if (vrsParamRow != null)
                {
                    // Use a valid editor depending on the type of the parameter
                    if (propInfo.PropertyType.Equals(typeof(System.Int32)))
                    {
                        // Int32 Values have a fixed minimun and maximum value
                        RepositoryItemSpinEdit spinEdit = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
                        spinEdit.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
                        spinEdit.IsFloatValue = false;
                        // Range limits come from the property's VRSParameterAttribute. For
                        // example, a MinValue of "0" and a MaxValue of "100" limit the spin editor
                        // to 0 to 100.
                        spinEdit.MaxValue = Convert.ToInt32(categories[0].MaxValue);
                        spinEdit.MinValue = Convert.ToInt32(categories[0].MinValue);
                        spinEdit.EditMask = "##0";
                        vrsParamRow.Properties.RowEdit = spinEdit;
                    }
                    else if (propInfo.PropertyType.Equals(typeof(System.Boolean)))
                    {
                        // On Off Combo Box
                        RepositoryItemImageComboBox booleanComboBox = new RepositoryItemImageComboBox();
                        // The item values are the bools true and false, so the edited value has
                        // the same type as the Boolean property it writes to.
                        DevExpress.XtraEditors.Controls.ImageComboBoxItem item = new DevExpress.XtraEditors.Controls.ImageComboBoxItem("On", true);
                        booleanComboBox.Items.Add(item);
                        item = new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Off", false);
                        booleanComboBox.Items.Add(item);
                        // Tie into the Value changed event and update other rows depending on the new value
                        booleanComboBox.EditValueChanged += riImageCombo_EditValueChanged;
                        vrsParamRow.Properties.RowEdit = booleanComboBox;
                    }
                    else
                    {
                        // Select the combo box to use
                        vrsParamRow.Properties.RowEdit = SetComboBox4Row(propInfo.PropertyType);
                    }
                    // The categories are compared by resource key, not by the localized caption
                    // shown on the category row.
                    object[] catCategory = propInfo.GetCustomAttributes(typeof(CategoryAttribute), false);
                    if (catCategory != null && catCategory[0] != null)
                    {
                        if ("VRSParameterCategoryGeneral" == ((CategoryAttribute)catCategory[0]).Category) { catGeneral.ChildRows.Add(vrsParamRow); }
                        if ("VRSParameterCategoryColor" == ((CategoryAttribute)catCategory[0]).Category) { catColor.ChildRows.Add(vrsParamRow); }
                        if ("VRSParameterCategoryBOOR" == ((CategoryAttribute)catCategory[0]).Category) { catBOOR.ChildRows.Add(vrsParamRow); }
                        if ("VRSParameterCategoryFile" == ((CategoryAttribute)catCategory[0]).Category) { catFile.ChildRows.Add(vrsParamRow); }
                    }
                }
            }
        }

        /// <summary>
        /// Select the combo box to be used for an enumarator property
        /// </summary>
        /// <param name="enumeration">enumarator property</param>
        /// <returns>RepositoryItemImageComboBox</returns>
        private RepositoryItemImageComboBox SetComboBox4Row(Type enumeration)
        {
            RepositoryItemImageComboBox cboDestinations = new RepositoryItemImageComboBox();
            cboDestinations.Items.AddEnum(enumeration);
            // translate enum values using the Description attribute
            for (int n = 0; n < cboDestinations.Items.Count; n++)
            {
                DevExpress.XtraEditors.Controls.ImageComboBoxItem comboBoxItem = cboDestinations.Items[n];
                cboDestinations.Items[n].Description = Util.GetEnumDescription((Enum)comboBoxItem.Value);
            }
            // Tie into the Value changed event and update other rows depending on the new value
            cboDestinations.EditValueChanged += riImageCombo_EditValueChanged;
            return cboDestinations;
        }

        /// <summary>
        /// Shared by the Boolean and enum combos. The sender is the editor, not a row, so the
        /// changed field is taken from the focused row.
        /// </summary>
        private void riImageCombo_EditValueChanged(object sender, EventArgs e)
        {
            // PostEditor writes the combo's new value into vrsSettings first. Without it,
            // ReverseLookupCondition would read the old value and dependent rows would not change
            // state correctly.
            propertyGridControl1.PostEditor();
            ReverseLookupCondition(propertyGridControl1.FocusedRow.Properties.FieldName);
        }


        /// <summary>
        /// Replaces the designer's placeholder captions (those starting with '#') with resource
        /// strings, and sets hover hints. The manual tab's hint is attached to the whole tab
        /// control.
        /// </summary>
        private void LocalizeForm()
        {
            // Translate forms text
            // File
            navBarItemOpen.Caption = Resources.navBarItemOpenFile;
            navBarItemReload.Caption = Resources.navBarItemReload;
            navBarItemSave.Caption = Resources.navBarItemSave;
            navBarItemSaveToProfile.Caption = Resources.navBarItemSaveToProfile;
            navBarItemLoadFromProfile.Caption = Resources.navBarItemLoadFromProfile;
            // View
            navBarItemFullPage.Caption = Resources.navBarItemFullPage;
            navBarItemPageOriginal.Caption = Resources.navBarItemPageOriginal;
            navBarItemZoomWidth.Caption = Resources.navBarItemZoomWidth;
            navBarItemZoomHeight.Caption = Resources.navBarItemZoomHeight;
            // Action
            navBarItemTestSettings.Caption = Resources.navBarItemTestSettings;
            navBarItemExit.Caption = Resources.navBarItemExit;
            navBarItemDeleteProfile.Caption = Resources.navBarItemDeleteProfile;
            navBarItemPageNext.Caption = Resources.navBarItemPageNext;
            navBarItemPagePrev.Caption = Resources.navBarItemPagePrev;
            // Groups
            navBarGroupFile.Caption = Resources.navBarGroupFile;
            navBarGroupView.Caption = Resources.navBarGroupView;
            navBarGroupAction.Caption = Resources.navBarGroupAction;
            // Tabs
            this.tabPageVRSManual.Text = Resources.tabPageVRSManual;
            this.tabPageVRSSettings.Text = Resources.tabPageVRSSettings;
            this.tabPageVRSResult.Text = Resources.tabPageVRSResult;

            // Translate hints
            // File
            navBarItemOpen.Hint = Resources.Hint_navBarItemOpen;
            navBarItemReload.Hint = Resources.Hint_navBarItemReload;
            navBarItemSave.Hint = Resources.Hint_navBarItemSave;
            navBarItemLoadFromProfile.Hint = Resources.Hint_navBarItemLoadFromProfile;
            navBarItemSaveToProfile.Hint = Resources.Hint_navBarItemSaveToProfile;
            navBarItemDeleteProfile.Hint = Resources.Hint_navBarItemDeleteProfile;
            // View
            navBarGroupView.Hint = Resources.Hint_navBarGroupView;
            navBarItemPageOriginal.Hint = Resources.Hint_navBarItemPageOriginal;
            navBarItemFullPage.Hint = Resources.Hint_navBarItemFullPage;
            navBarItemZoomHeight.Hint = Resources.Hint_navBarItemZoomHeight;
            navBarItemZoomWidth.Hint = Resources.Hint_navBarItemZoomWidth;
            navBarItemPagePrev.Hint = Resources.Hint_navBarItemPagePrev;
            navBarItemPageNext.Hint = Resources.Hint_navBarItemPageNext;
            // Action
            navBarItemTestSettings.Hint = Resources.Hint_navBarItemTestSettings;
            navBarItemExit.Hint = Resources.Hint_navBarItemExit;
            // Tabs
            this.toolTip1.SetToolTip(this.tabControl1, Resources.Hint_tabPageVRSManual);
        }

        /// <summary>
        /// CloseEditor commits a cell that is still being edited. Without it, the value typed last
        /// would be missing from the copy.
        /// </summary>
        private void SaveCurrentConfiguration()
        {
            this.Cursor = Cursors.WaitCursor;
            propertyGridControl1.CloseEditor();
            // Save the current configuration to the ini file
            Util.CopyTo(this.vrsSettings, _destinationConfiguration.VRSParams);
            _config.SaveConfig();
            // Marks the window dirty even if nothing changed since the last save.
            _isDirty = true;
            this.Cursor = Cursors.Default;
        }

        private void navBarItemExit_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            Exit();
        }
        #endregion
        #region File related coding

        /// <summary>
        /// Rewrites ".tiff" as ".tif" and ".jpeg" as ".jpg", ignoring case. For example, ".TIFF"
        /// becomes ".tif", while ".PNG" and any other extension pass through unchanged, keeping
        /// their case.
        /// </summary>
        private void FixVRSExtensionRestriction(ref string extension)
        {
            string ext = extension;
            if (ext.Equals(".tiff", StringComparison.OrdinalIgnoreCase))
                ext = ".tif";

            if (ext.Equals(".jpeg", StringComparison.OrdinalIgnoreCase))
                ext = ".jpg";

            extension = ext;
        }

        /// <summary>
        /// Lets the user pick one image, copies it to a temp input file, shows it in the left
        /// viewer, and clears the right viewer because an earlier result no longer applies.
        /// </summary>
        private void Open()
        {
            OpenFileDialog dlgOpenFile = new OpenFileDialog();
            dlgOpenFile.Multiselect = false;
            // The dialog's FilterIndex is 1-based. The value stored from a previous dialog selects
            // the same filter again.
            dlgOpenFile.FilterIndex = filterIndex;
            // Five description/pattern pairs, so FilterIndex runs from 1 to 5. TIF and JPG each
            // list both spellings of the extension.
            dlgOpenFile.Filter = String.Format("{0}|*.tif;*.tiff|{1}|*.jpg;*.jpeg|{2}|*.bmp|{3}|*.png|{4}|*.pdf",
                Resources.TIFFilterDescr, Resources.JPGFilterDescr, Resources.BMPFilterDescr,
                Resources.PNGFilterDescr, Resources.PDFFilterDescr);

            if (DialogResult.OK == dlgOpenFile.ShowDialog())
            {
                // Clears any blank-page markers from the previous image before the new one is
                // shown.
                _blankPages = new Dictionary<int, int>();
                filterIndex = dlgOpenFile.FilterIndex;
                try
                {
                    axKView2.Action = KViewLib.enumAction.VIEWER_ACTION_CLEAR;
                    inputOriginalPath = dlgOpenFile.FileName;
                    var inputFileName = Path.GetFileNameWithoutExtension(inputOriginalPath);
                    string inputExt = Path.GetExtension(inputOriginalPath);
                    FixVRSExtensionRestriction(ref inputExt);
                    // For example, a chosen "scan.TIFF" becomes "VRS-in.tif" in the temp folder. A
                    // later Open with the same type overwrites that file because File.Copy is
                    // given overwrite true.
                    inputImagePath = Path.Combine(Path.GetTempPath(), "VRS-in" + inputExt);

                    File.Copy(inputOriginalPath, inputImagePath, true);
                    // Recorded for deletion on close. Opening several times adds the same path
                    // again; FormClosed tolerates that.
                    processedFilesCleanUp.Add(inputImagePath);

                    this.LoadImage(this.axKView1, inputImagePath);
                    // Always go back to the first page
                    axKView1.Page = 1;
                    axKView2.Page = 1;
                    this.SetPagebuttons();
                    this.ZoomViewerToFullPage(axKView1);
                    // The zoom and test items start disabled in the designer and become usable
                    // once an image is loaded.
                    this.SetNavbarItems(true);
                }
                catch (Exception ex)
                {

                    // Copy and viewer failures are shown to the user but not logged.
                    MessageBox.Show(ex.Message, Brand.BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void Exit()
        {
            this.Close();
        }
        #endregion
        #region View related coding
        /// <summary>
        /// Covers the zoom items and the test item. The previous and next page items are handled
        /// separately by SetPagebuttons.
        /// </summary>
        private void SetNavbarItems(bool enable)
        {
            navBarItemFullPage.Enabled = enable;
            navBarItemPageOriginal.Enabled = enable;
            navBarItemTestSettings.Enabled = enable;
            navBarItemZoomHeight.Enabled = enable;
            navBarItemZoomWidth.Enabled = enable;

        }

        #endregion
        #region Keybord shortcuts

        /// <summary>
        /// Create the keyboard shortcuts from the ampersand in the navigation item texts
        /// </summary>
        private void InitShortCuts()
        {
            // Each row holds a caption resource, the action to run and the navigation item that
            // owns it. KeyDown uses the item to check whether the action is currently enabled.
            object[,] shortCuts = {
                {Resources.navBarItemOpenFile, new ShorcutDelegate(this.Open), navBarItemOpen},
                {Resources.navBarItemReload, new ShorcutDelegate(this.ReloadCurrentParameters), navBarItemReload},
                {Resources.navBarItemSave, new ShorcutDelegate(this.SaveCurrentConfiguration), navBarItemSave},
                {Resources.navBarItemLoadFromProfile, new ShorcutDelegate(this.LoadFromProfile), navBarItemLoadFromProfile},
                {Resources.navBarItemSaveToProfile, new ShorcutDelegate(this.SaveToProfile), navBarItemSaveToProfile},
                {Resources.navBarItemDeleteProfile, new ShorcutDelegate(this.DeleteProfile), navBarItemDeleteProfile},
                {Resources.navBarItemPageOriginal, new ShorcutDelegate(this.ZoomToOriginalSize), navBarItemPageOriginal},
                {Resources.navBarItemFullPage, new ShorcutDelegate(this.ZoomToFullPage), navBarItemFullPage},
                {Resources.navBarItemZoomHeight, new ShorcutDelegate(this.ZoomToPageHeight), navBarItemZoomHeight},
                {Resources.navBarItemZoomWidth, new ShorcutDelegate(this.ZoomToPageWidth), navBarItemZoomWidth},
                {Resources.navBarItemExit, new ShorcutDelegate(this.Exit), navBarItemExit},
                {Resources.navBarItemTestSettings, new ShorcutDelegate(this.TestCurrentSettings), navBarItemTestSettings},
                {Resources.navBarItemPageNext, new ShorcutDelegate(this.NextPage), navBarItemPageNext},
                {Resources.navBarItemHelp, new ShorcutDelegate(this.ShowHelp), navBarItemHelp},
                {Resources.navBarItemPagePrev, new ShorcutDelegate(this.PrevPage), navBarItemPagePrev}
            };
            for (int n = 0; n < shortCuts.GetLength(0); n++)
            {
                ShortCut scut = ShortCut.CreateShortCut((String)shortCuts[n, 0], (ShorcutDelegate)shortCuts[n, 1], shortCuts[n, 2]);
                // Rows for which ShortCut.CreateShortCut returns null are skipped, so those
                // captions get no key.
                if (scut != null)
                {
                    this._shortCuts.Add(scut);
                }
            }
        }
        /// <summary>
        /// The left viewer drives paging and the right viewer follows it.
        /// </summary>
        private void NextPage()
        {
            this.NextPage(axKView1, axKView2);
        }

        /// <summary>
        /// Does nothing on a single-page image or on the last page. After the left viewer moves on,
        /// the right viewer follows in one of two ways. If NewFileFormat is not RetainFormat, the
        /// result is one file per page, so processedFiles[newPage-1] is loaded and the left
        /// viewer's fit and scale settings are copied to it; for example, going from page 2 to page
        /// 3 loads processedFiles[2]. Otherwise the right viewer is moved forward itself.
        /// </summary>
        private void NextPage(AxKViewLib.AxKView viewer1, AxKViewLib.AxKView viewer2)
        {
            if (viewer1.MultiPageCount > 1 && viewer1.Page < viewer1.MultiPageCount)
            {
                short newPage = NextPage(viewer1);
                try
                {
                    viewer1.Action = KViewLib.enumAction.VIEWER_ACTION_RESET;
                    if (vrsSettings.NewFileFormat != VRSFileFormat.RetainFormat)
                    {
                        // Skips loading when no test has run or when there are fewer output files
                        // than pages. The right viewer then keeps its current image.
                        if (processedFiles != null && newPage > 0 && newPage <= processedFiles.Length)
                        {
                            this.LoadImage(viewer2, processedFiles[newPage - 1]);
                            viewer2.FitWidth = viewer1.FitWidth;
                            viewer2.FitHeight = viewer1.FitHeight;
                            viewer2.ScaleM = viewer1.ScaleM;
                            viewer2.ScaleN = viewer1.ScaleN;
                        }

                    }
                    else
                    {
                        // We can uses the same image as it has not been changed.
                        NextPage(viewer2);
                    }
                    // Viewer errors are raised as COMException and shown to the user. Any other
                    // exception type is not caught here.
                    viewer2.Action = KViewLib.enumAction.VIEWER_ACTION_RESET;
                }
                catch (COMException comEx)
                {
                    MessageBox.Show(comEx.Message, Brand.BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Returns the new page, or the current page if it is already the last one. It also updates
        /// the blank-page labels, which run again for the right viewer with the same page number.
        /// </summary>
        private short NextPage(AxKViewLib.AxKView viewer)
        {
            short pageNumber = viewer.Page;
            if (viewer.Page < viewer.MultiPageCount)
            {
                pageNumber++;
                viewer.Page = pageNumber;
                ShowBlankPageLabel(pageNumber);
            }
            return pageNumber;
        }

        private void PrevPage()
        {
            this.PrevPage(axKView1, axKView2);
        }
        /// <summary>
        /// Mirrors NextPage but checks only for a multi-page image. On page 1 the helper returns 1,
        /// so when files are loaded per page, processedFiles[0] is loaded into the right viewer
        /// again.
        /// </summary>
        private void PrevPage(AxKViewLib.AxKView viewer1, AxKViewLib.AxKView viewer2)
        {
            if (viewer1.MultiPageCount > 1)
            {
                try
                {
                    short newPage = PrevPage(viewer1);
                    viewer1.Action = KViewLib.enumAction.VIEWER_ACTION_RESET;
                    if (vrsSettings.NewFileFormat != VRSFileFormat.RetainFormat)
                    {
                        if (processedFiles != null && newPage > 0 && newPage <= processedFiles.Length)
                        {
                            this.LoadImage(viewer2, processedFiles[newPage - 1]);
                            viewer2.FitWidth = viewer1.FitWidth;
                            viewer2.FitHeight = viewer1.FitHeight;
                            viewer2.ScaleM = viewer1.ScaleM;
                            viewer2.ScaleN = viewer1.ScaleN;
                        }

                    }
                    else
                    {
                        // We can uses the same image as it has not been changed.
                        PrevPage(viewer2);
                    }

                    viewer2.Action = KViewLib.enumAction.VIEWER_ACTION_RESET;
                }
                catch (COMException comEx)
                {
                    MessageBox.Show(comEx.Message, Brand.BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Returns the page it moved to, or the unchanged page number when already on page 1 or
        /// when the image has one page.
        /// </summary>
        private short PrevPage(AxKViewLib.AxKView viewer)
        {
            short pageNumber = viewer.Page;
            if (viewer.MultiPageCount > 1 && viewer.Page > 1)
            {
                pageNumber--;
                viewer.Page = pageNumber;
                ShowBlankPageLabel(pageNumber);
            }
            return pageNumber;
        }
        /// <summary>
        /// KeyPreview is set on the form, so keys arrive here before the focused control sees them.
        /// A shortcut runs only while its navigation item is enabled, so keys for actions that are
        /// not yet available do nothing. Only the first matching shortcut runs, and the key is
        /// suppressed only when one ran.
        /// </summary>
        private void frmVrsSettings_KeyDown(object sender, KeyEventArgs e)
        {
            bool eventHandled = false;
            bool isEnabled = false;
            foreach (ShortCut scut in this._shortCuts)
            {
                if (scut.Item != null)
                {
                    if (typeof(NavBarItem) == scut.Item.GetType())
                    {
                        isEnabled = ((NavBarItem)scut.Item).Enabled;
                    }
                    if (isEnabled && scut.KeyCode == e.KeyCode && scut.Alt == e.Alt && scut.Control == e.Control && scut.Shift == e.Shift)
                    {
                        scut.Function();
                        eventHandled = true;
                        break;
                    }
                }
            }
            e.SuppressKeyPress = eventHandled;
        }
        #endregion

        /// <summary>
        /// Runs before the form closes. If Util.HasChanged reports that the working copy differs
        /// from the persisted values, the user is asked: Yes saves, No discards the edits, and
        /// Cancel keeps the window open. Cancelling also skips FormClosed, so temp files stay until
        /// a later close.
        /// </summary>
        private void frmVrsSettings_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Check for changes to the current configuration
            // if there are changes the ask the user to save
            // the current configuration
            if (Util.HasChanged(_destinationConfiguration.VRSParams, vrsSettings))
            {
                DialogResult res = MessageBox.Show(Resources.MessageVRSParameterHasChanged, Brand.BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Error);
                if (res == DialogResult.Cancel)
                {
                    e.Cancel = true;
                }
                else if (res == DialogResult.Yes)
                {
                    SaveCurrentConfiguration();
                }
            }
        }

        private void navBarItemOpen_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            this.Open();
        }

        private void navBarItemFullPage_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            ZoomToFullPage();
        }

        /// <summary>
        /// Each zoom helper sets the fit and scale properties first and then issues
        /// VIEWER_ACTION_RESET, which applies the new properties to the displayed page.
        /// </summary>
        private void ZoomViewerToFullPage(AxKViewLib.AxKView viewer)
        {
            viewer.FitHeight = true;
            viewer.FitWidth = true;
            viewer.Action = KViewLib.enumAction.VIEWER_ACTION_RESET;
        }

        /// <summary>
        /// Both viewers get the same zoom, so the source and the result stay comparable side by
        /// side.
        /// </summary>
        private void ZoomToFullPage()
        {
            this.ZoomViewerToFullPage(axKView1);
            this.ZoomViewerToFullPage(axKView2);
        }

        private void navBarItemPageOriginal_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            this.ZoomToOriginalSize();
        }

        private void ZoomToOriginalSize()
        {
            this.ScaleViewerToOriginalSize(axKView1);
            this.ScaleViewerToOriginalSize(axKView2);
        }
        /// <summary>
        /// Sets both scale values to 1 and turns off both fit flags, so the page is drawn at its
        /// own size.
        /// </summary>
        private void ScaleViewerToOriginalSize(AxKViewLib.AxKView viewer)
        {
            viewer.ScaleN = 1;
            viewer.ScaleM = 1;
            viewer.FitHeight = false;
            viewer.FitWidth = false;
            viewer.Action = KViewLib.enumAction.VIEWER_ACTION_RESET;
        }

        private void ZoomViewerToPageHeight(AxKViewLib.AxKView viewer)
        {
            viewer.FitHeight = true;
            viewer.FitWidth = false;
            viewer.Action = KViewLib.enumAction.VIEWER_ACTION_RESET;
        }

        private void ZoomViewerToPageWidth(AxKViewLib.AxKView viewer)
        {
            viewer.FitHeight = false;
            viewer.FitWidth = true;
            viewer.Action = KViewLib.enumAction.VIEWER_ACTION_RESET;
        }
        /// <summary>
        /// Searches nested rows too, because every editor row sits under a category row. Turning
        /// off AllowFocus as well keeps the user from tabbing into a disabled row. An unknown field
        /// name is ignored.
        /// </summary>
        private void SetRowEnabled(string fieldName, bool enabled)
        {
            EditorRow row = (EditorRow)this.propertyGridControl1.Rows.GetRowByFieldName(fieldName, true);
            if (row != null)
            {
                row.Enabled = enabled;
                row.OptionsRow.AllowFocus = enabled;
            }
        }


        /// <summary>
        /// Catches value changes from editors such as the Int32 spin editor. Combo editors also
        /// start the same lookup through riImageCombo_EditValueChanged.
        /// </summary>
        private void propertyGridControl1_CellValueChanged(object sender, DevExpress.XtraVerticalGrid.Events.CellValueChangedEventArgs e)
        {
            ReverseLookupCondition(e.Row.Properties.FieldName);
        }

        /// <summary>
        /// The file name must be set before the open action. The page is then shown in gray, fitted
        /// to the pane, and applied with RESET. Callers that want a different zoom change the fit
        /// and scale values after this call.
        /// </summary>
        private void LoadImage(AxKViewLib.AxKView viewer, string imagePath)
        {
            viewer.Action = KViewLib.enumAction.VIEWER_ACTION_CLEAR;
            viewer.BandingMode = KViewLib.enumBandingMode.enumBandingModeElectronic;
            viewer.BandingRight = KViewLib.enumBandingMode.enumBandingModeNone;
            viewer.FileName = imagePath;
            viewer.Action = KViewLib.enumAction.enumOpenImage;
            viewer.Gray = true;
            viewer.FitHeight = true;
            viewer.FitWidth = true;
            viewer.Action = KViewLib.enumAction.VIEWER_ACTION_RESET;

            // The blank-page labels follow whatever page the viewer is on right after loading.
            ShowBlankPageLabel(viewer.Page);
        }

        /// <summary>
        /// Both panes' labels are shown or hidden together. Index 0 is never a key, because page
        /// counting starts at 1, so passing 0 hides both.
        /// </summary>
        private void ShowBlankPageLabel(int index)
        {
            if (_blankPages != null && _blankPages.ContainsKey(index))
            {
                txtBlankRight.Visible = true;
                txtBlankLeft.Visible = true;
            }
            else
            {
                txtBlankRight.Visible = false;
                txtBlankLeft.Visible = false;
            }
        }

        private void navBarItemTestSettings_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            this.TestCurrentSettings();
        }

        /// <summary>
        /// Based only on the left viewer's page count. Both buttons stay disabled for a single-page
        /// image.
        /// </summary>
        private void SetPagebuttons()
        {
            navBarItemPagePrev.Enabled = false;
            navBarItemPageNext.Enabled = false;
            if (axKView1.MultiPageCount > 1)
            {
                navBarItemPagePrev.Enabled = true;
                navBarItemPageNext.Enabled = true;
            }
        }

        /// <summary>
        /// Runs the current working settings against the temp input copy. It writes the settings
        /// and the processor result into the text boxes, collects the per-page output files,
        /// records blank pages from the result XML, and shows the first output page. A nonzero
        /// return code becomes an exception after the output is displayed, so the user sees both
        /// the output and the error.
        /// </summary>
        private void TestCurrentSettings()
        {
            // Markers from an earlier run are dropped, and passing 0 hides the labels until this
            // run's result is read.
            _blankPages = new Dictionary<int, int>();
            ShowBlankPageLabel(0);
            var dt = DateTime.Now;
            string strSearch;
            Galtarix.PRINOLOR.ImportConnector.Config.VRSProcessor procVRS = null;
            this.Cursor = Cursors.WaitCursor;
            // Be sure to save all current values.
            propertyGridControl1.PostEditor();
            try
            {
                bool indent = true;
                // The using block disposes the processor even when processing or error handling
                // throws.
                using (procVRS = new Galtarix.PRINOLOR.ImportConnector.Config.VRSProcessor())
                {
                    procVRS.Init();
                    // Built from vrsSettings after PostEditor, so a value still being edited is
                    // included.
                    string settings = VRSSettingsProcessor.BuildLegacySettingsString(this.vrsSettings, indent);
                    if (indent)
                        this.txtManual.Text = Util.FormatXml(settings);
                    else
                        this.txtManual.Text = settings;
                    this.txtManual.Refresh();

                    // The output extension starts as the input's normalized extension. When
                    // RetainFileFormat is false it becomes "." followed by the NewFileFormat
                    // value's name. For example, a retained "photo.jpeg" gives "VRS-out-.jpg" in
                    // the temp folder.
                    string fileFormat = Path.GetExtension(inputOriginalPath);
                    FixVRSExtensionRestriction(ref fileFormat);

                    string filename = "VRS";
                    if (!this.vrsSettings.RetainFileFormat)
                    {
                        fileFormat = "." + this.vrsSettings.NewFileFormat;
                    }
                    outputImagePath = Path.Combine(Path.GetTempPath(), filename + "-out-" + fileFormat);

                    // Deletes every earlier output whatever its extension, so files from a
                    // previous run with another format cannot be mixed into processedFiles.
                    strSearch = filename + "-out-*.*";
                    //Delete already probably existing output images
                    string[] outFiles = Directory.GetFiles(Path.GetDirectoryName(outputImagePath), strSearch);
                    if (outFiles.Length > 0)
                    {
                        // Each deletion has its own try, so a file that cannot be deleted is
                        // skipped without an error and the remaining files are still removed.
                        foreach (string outFile in outFiles)
                        {
                            try
                            {
                                File.Delete(outFile);
                                if (processedFilesCleanUp.Contains(outFile))
                                {
                                    processedFilesCleanUp.Remove(outFile);
                                }
                            }
                            catch (Exception)
                            { }
                        }
                    }

                    // Be sure that all values are saved/applied
                    this.axKView1.Refresh();
                    this.axKView2.Refresh();
                    // The right viewer is cleared before processing, and both viewers are set back
                    // to page 1 to match the first output page shown afterwards.
                    axKView2.Action = KViewLib.enumAction.VIEWER_ACTION_CLEAR;
                    axKView1.Page = 1; // Always go back to the first page
                    axKView1.Action = KViewLib.enumAction.VIEWER_ACTION_RESET;
                    axKView2.Page = 1; // Always go back to the first page
                    int rc = 0;
                    procVRS.Settings = settings;
                    string result = "";
                    // Reads the temp input copy, not the user's original file. The return code is
                    // checked only after the output files are collected.
                    rc = procVRS.Process(inputImagePath, outputImagePath, ref result);
                    // Only files with this run's extension are picked up. For example,
                    // "VRS-out-*.jpg" when the output is JPG.
                    strSearch = String.Format("{0}-out-*{1}", filename, fileFormat);
                    txtResult.Text = Util.FormatXml(procVRS.Result);
                    processedFiles = Directory.GetFiles(Path.GetDirectoryName(outputImagePath), strSearch);
                    // Counts page elements in document order. A pageisblank element records the
                    // count so far, which is the number of the page it follows. For example, if
                    // pageisblank follows the second page element, page 2 is marked blank.
                    XmlReader reader = XmlReader.Create(new StringReader(procVRS.Result));
                    int pageCount = 0;
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            if (reader.Name == "page")
                            {
                                pageCount++;
                            }

                            if (reader.Name == "pageisblank")
                            {
                                _blankPages.Add(pageCount, pageCount);
                            }
                        }
                    }
                    if (processedFiles != null && processedFiles.Length > 0)
                    {
                        // Sorted by name, so index 0 is treated as the first page and index n-1 as
                        // page n when paging.
                        Array.Sort(processedFiles);
                        this.LoadImage(this.axKView2, processedFiles[0]);
                        // The right viewer takes over the left viewer's current scale and fit, so
                        // both panes match.
                        axKView2.ScaleM = axKView1.ScaleM;
                        axKView2.ScaleN = axKView1.ScaleN;
                        axKView2.FitHeight = axKView1.FitHeight;
                        axKView2.FitWidth = axKView1.FitWidth;
                        axKView2.Action = KViewLib.enumAction.VIEWER_ACTION_RESET;
                        // Added for deletion on close. The next test run removes them from this
                        // list again when it deletes old outputs.
                        foreach (string f in processedFiles)
                        {
                            processedFilesCleanUp.Add(f);
                        }

                    }

                    // Prefers the per-page error text in the result XML. If the result is empty,
                    // it uses the description of the ErrorCode value equal to rc.
                    if (rc != 0)
                    {
                        string error;
                        if (!String.IsNullOrEmpty(procVRS.Result))
                        {
                            error = GetErrorFromResult(procVRS.Result);

                        }
                        else
                        {
                            error = Util.GetEnumDescription((Galtarix.PRINOLOR.ImportConnector.Config.VRSProcessor.ErrorCode)rc);
                        }
                        // Throw so the error is shown and logged in the catch block
                        throw new Exception(error);
                    }
                }
            }
            catch (Exception ex)
            {
                // The cursor is reset before the message box so the wait cursor does not stay over
                // the dialog. The error is also logged.
                this.Cursor = Cursors.Default;
                MessageBox.Show(ex.Message, Brand.BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                _logger.Error(ex.Message);

            }
            finally
            {
                this.Cursor = Cursors.Default;
            }

        }

        /// <summary>
        /// Collects errinfo/errtext from the page elements of the result XML, with a "Page {id}: "
        /// prefix when the page has an id attribute. For example, one page with id "2" and text
        /// "bad input" gives "VRS Error:Page 2: bad input". If the XML does not parse, LoadXml
        /// throws, and the exception reaches the caller's catch block.
        /// </summary>
        private string GetErrorFromResult(string strResult)
        {
            string strErrorMessage = string.Empty;
            XmlDocument xml = new XmlDocument();
            xml.LoadXml(strResult);

            XmlNodeList pagelist = xml.SelectNodes("//page");

            if (pagelist != null)
            {
                foreach (XmlNode node in pagelist)
                {
                    XmlAttribute attr = node.Attributes["id"];
                    XmlNode errInfoNode = node.SelectSingleNode("errinfo/errtext");
                    if (errInfoNode != null)
                    {
                        if (attr != null)
                        {
                            strErrorMessage = string.Format("Page {0}: ", attr.Value);
                        }
                        strErrorMessage += errInfoNode.InnerXml;
                    }
                }
            }
            return "VRS Error:" + strErrorMessage;
        }

        /// <summary>
        /// Wired to the page-height navigation item.
        /// </summary>
        private void navBarItemZoomIn_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            ZoomToPageHeight();
        }

        private void ZoomToPageHeight()
        {
            this.ZoomViewerToPageHeight(axKView1);
            this.ZoomViewerToPageHeight(axKView2);
        }

        /// <summary>
        /// Wired to the page-width navigation item.
        /// </summary>
        private void navBarItemZoomOut_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            ZoomToPageWidth();
        }

        private void ZoomToPageWidth()
        {
            this.ZoomViewerToPageWidth(axKView1);
            this.ZoomViewerToPageWidth(axKView2);
        }

        private void navBarItemReload_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            this.ReloadCurrentParameters();
        }

        /// <summary>
        /// Discards the edits by copying the persisted values over the working copy. The row
        /// enabled states are not recomputed here.
        /// </summary>
        private void ReloadCurrentParameters()
        {
            Config.Util.CopyTo(_destinationConfiguration.VRSParams, this.vrsSettings);
            // Modifing a member of the addin the control does not refresh but we have to do it with this directive.
            this.propertyGridControl1.Refresh();
        }

        private void navBarItemSave_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            SaveCurrentConfiguration();
        }

        /// <summary>
        /// Copies the chosen profile's settings into the working copy only. Nothing is persisted
        /// until Save. The profile dialog is disposed whether or not OK was chosen.
        /// </summary>
        private void LoadFromProfile()
        {
            frmVRSProfiles frm = new frmVRSProfiles(this._vrsProfiles.Profiles, false);
            frm.SetDialogTitle(Resources.frmVrsProfileLoad);
            if (DialogResult.OK == frm.ShowDialog())
            {
                Util.CopyTo(frm.SelectedProfile.Settings, this.vrsSettings);
                // Refresh the grid view
                this.propertyGridControl1.Refresh();
            }
            frm.Dispose();
        }

        /// <summary>
        /// Copies the working copy into the chosen profile and writes the profile store at once.
        /// Failures there are shown to the user, and the destination configuration is left
        /// untouched.
        /// </summary>
        private void SaveToProfile()
        {
            frmVRSProfiles frm = new frmVRSProfiles(this._vrsProfiles.Profiles, true);
            frm.SetDialogTitle(Resources.frmVrsProfilesSave);
            if (DialogResult.OK == frm.ShowDialog())
            {
                Config.Util.CopyTo(this.vrsSettings, frm.SelectedProfile.Settings);
                try
                {
                    _vrsProfiles.SaveConfig();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, Brand.BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            frm.Dispose();
        }

        /// <summary>
        /// Profiles are loaded once the window is shown. The profile actions depend on this having
        /// run first.
        /// </summary>
        private void frmVrsSettings_Shown(object sender, EventArgs e)
        {
            this._vrsProfiles = VRSProfiles.Load();
        }

        private void navBarItemSaveToProfile_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            this.SaveToProfile();
        }

        private void navBarItemLoadFromProfile_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            this.LoadFromProfile();
        }

        /// <summary>
        /// Opens the dialog only when at least one profile exists. The chosen profile is removed
        /// and the store is saved immediately, with no confirmation beyond the dialog's OK.
        /// </summary>
        private void DeleteProfile()
        {
            if (this._vrsProfiles != null && this._vrsProfiles.Profiles.Count > 0)
            {
                frmVRSProfiles frm = new frmVRSProfiles(this._vrsProfiles.Profiles, false);
                frm.SetDialogTitle(Resources.frmVrsProfileDelete);
                if (DialogResult.OK == frm.ShowDialog())
                {
                    this._vrsProfiles.Profiles.Remove(frm.SelectedProfile);
                    this._vrsProfiles.SaveConfig();
                }
                frm.Dispose();
            }
        }
        private void navBarItemDeleteProfile_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            this.DeleteProfile();
        }

        /// <summary>
        /// Shows a value in bold when it differs from its VRSParameterAttribute default, comparing
        /// both as Int32. Booleans and enums therefore compare by number; for example, a default of
        /// 0 and a cell value of 1 give bold. Rows without a matching property, such as category
        /// rows, stay regular.
        /// </summary>
        private void propertyGridControl1_RecordCellStyle(object sender, DevExpress.XtraVerticalGrid.Events.GetCustomRowCellStyleEventArgs e)
        {
            FontStyle newStyle = FontStyle.Regular;
            object cellValue = this.propertyGridControl1.GetCellValue(e.Row, e.RecordIndex);
            PropertyInfo property = this.vrsSettings.GetType().GetProperty(e.Row.Properties.FieldName);
            if (null != property)
            {
                VRSParameterAttribute attrib = (VRSParameterAttribute)property.GetCustomAttributes(typeof(VRSParameterAttribute), false)[0];
                if (Convert.ToInt32(attrib.Default) != Convert.ToInt32(cellValue)) newStyle = FontStyle.Bold;
            }
            Font cellFont;
            // The first request for a style creates the Font; later cells reuse it from the cache.
            if (!_cellFonts.TryGetValue(newStyle, out cellFont))
            {
                cellFont = new Font(e.Appearance.Font.Name, e.Appearance.Font.Size, newStyle);
                _cellFonts.Add(newStyle, cellFont);
            }
            e.Appearance.Font = cellFont;
        }

        private void navBarItemPageNext_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            NextPage();
        }

        private void navBarItemPagePrev_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            PrevPage();
        }

        /// <summary>
        /// Stops an editor from opening on a disabled row, so its value cannot be changed by
        /// clicking either.
        /// </summary>
        private void propertyGridControl1_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            DevExpress.XtraVerticalGrid.PropertyGridControl el = sender as DevExpress.XtraVerticalGrid.PropertyGridControl;
            if (el != null)
            {
                EditorRow row = (EditorRow)el.FocusedRow;
                if (row != null && row.Enabled == false)
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Given the field that just changed, finds every property with a VRSConditionAttribute
        /// that names that field. It reads the field's current value from vrsSettings and enables
        /// or disables each dependent row. For example, if B has the condition (A, EQU, 1) and A
        /// becomes 0, then 1 != 0 fails and B's row is disabled. Conditions that name other fields
        /// are not re-evaluated.
        /// </summary>
        private void ReverseLookupCondition(string fieldName)
        {
            // Go over all properties
            foreach (PropertyInfo prop in vrsSettings.GetType().GetProperties())
            {
                // Go over all conditionaly attributes in the property
                foreach (VRSConditionAttribute condition in (VRSConditionAttribute[])prop.GetCustomAttributes(typeof(VRSConditionAttribute), false))
                {
                    // Check if the condition has the current property as condition
                    // and enable or disable the row in the properties grid
                    if (condition.PropertyName == fieldName)
                    {
                        object value = vrsSettings.GetType().GetProperty(fieldName).GetGetMethod().Invoke(vrsSettings, null);
                        bool valid = ValidateCondition(condition, value);
                        SetRowEnabled(prop.Name, valid);
                    }
                }
            }
        }

        /// <summary>
        /// Both sides are converted to Int32, so booleans and enums compare by their numeric value.
        /// EQU passes only on equal values, NEQ only on different ones, and any other operator
        /// passes.
        /// </summary>
        private bool ValidateCondition(VRSConditionAttribute condition, object oValue)
        {
            bool valid = true;
            switch (condition.Operator)
            {
                case VRSPropertyOperator.EQU:
                    if (Convert.ToInt32(condition.PropertyValue) != Convert.ToInt32(oValue)) valid = false;
                    break;
                case VRSPropertyOperator.NEQ:
                    if (Convert.ToInt32(condition.PropertyValue) == Convert.ToInt32(oValue)) valid = false;
                    break;
            }
            return valid;
        }
        /// <summary>
        /// Used once per property from the constructor. It only ever disables rows, which start
        /// enabled. Each failing condition disables the row named by VRSParameterAttribute.Name, so
        /// that name must match the property's field name for the right row to be found.
        /// </summary>
        private void EnablePropertygridRow(string fieldName)
        {
            // Get property by field name
            PropertyInfo prop = vrsSettings.GetType().GetProperty(fieldName);
            // Get the settings by field name
            VRSParameterAttribute item = (VRSParameterAttribute)prop.GetCustomAttributes(typeof(VRSParameterAttribute), false)[0];
            bool valid = true;
            foreach (VRSConditionAttribute condition in (VRSConditionAttribute[])prop.GetCustomAttributes(typeof(VRSConditionAttribute), false))
            {
                // Check if the property exists in the object
                PropertyInfo inProperty = vrsSettings.GetType().GetProperty(condition.PropertyName);
                // A condition naming a property that does not exist is not evaluated, and valid
                // keeps the value it had before.
                if (null != inProperty)
                {
                    object value = inProperty.GetGetMethod().Invoke(vrsSettings, null);
                    valid = ValidateCondition(condition, value);
                }
                if (!valid)
                {
                    SetRowEnabled(item.Name, valid);
                }
            }
        }

        /// <summary>
        /// Deletes every recorded temp input and output file. A failed delete is logged and the
        /// loop goes on, and the File.Exists check lets repeated entries pass without error.
        /// </summary>
        private void frmVrsSettings_FormClosed(object sender, FormClosedEventArgs e)
        {
            foreach (var f in processedFilesCleanUp)
            {
                try
                {
                    if (File.Exists(f))
                    {
                        File.Delete(f);
                    }
                }
                catch (Exception)
                {
                    _logger.Error(String.Format("could not delete file {0}", f));
                }

            }
        }

        /// <summary>
        /// Supplies grid tooltips from resources keyed "Hint_" plus the row's field name. For
        /// example, field "X" looks up "Hint_X". Only value and header cells get a tip, and it is
        /// placed at the mouse position in screen coordinates.
        /// </summary>
        private void toolTipController1_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            DevExpress.XtraVerticalGrid.PropertyGridControl grid = e.SelectedControl as DevExpress.XtraVerticalGrid.PropertyGridControl;
            if (grid != null)
            {
                DevExpress.XtraVerticalGrid.VGridHitInfo hitInfo = grid.CalcHitInfo(e.ControlMousePosition);
                if (hitInfo.HitInfoType == DevExpress.XtraVerticalGrid.HitInfoTypeEnum.ValueCell || hitInfo.HitInfoType == DevExpress.XtraVerticalGrid.HitInfoTypeEnum.HeaderCell)
                {
                    if (hitInfo.Row != null && hitInfo.Row.Properties != null)
                    {
                        String hintText = Resources.ResourceManager.GetString("Hint_" + hitInfo.Row.Properties.FieldName);
                        e.Info = new DevExpress.Utils.ToolTipControlInfo(grid, hintText, DevExpress.Utils.ToolTipIconType.Information);
                        e.Info.ToolTipPosition = grid.PointToScreen(e.ControlMousePosition);
                    }
                }
            }
        }

        private void frmVrsSettings_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            ShowHelp();
        }

        /// <summary>
        /// Builds the help path as the brand's web help path, then "\Destinations\", then the page
        /// name for this window.
        /// </summary>
        private void ShowHelp()
        {
            string file = "c_vrssettingswindow.html";
            WebHelp.Instance.ShowHelp(string.Format("{0}\\{1}{2}", Brand.BrandProviderRegistry.Instance().GetWebHelpPath(), "Destinations\\", file));
        }

        private void navBarItemHelp_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            ShowHelp();
        }

        private void navBarControl1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Also disposes the cached cell fonts, which the components container does not own. This
        /// happens only on an explicit Dispose, not on finalization.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                foreach (Font cellFont in _cellFonts.Values)
                {
                    cellFont.Dispose();
                }
                _cellFonts.Clear();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout: the viewers are on top with the navigation bar and tabs below. The '#'
        /// captions are placeholders that LocalizeForm replaces. The zoom, test and page items
        /// start disabled, and KeyPreview is turned on so the form's KeyDown handler receives the
        /// shortcuts.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmVrsSettings));
            this.navBarControl1 = new NavbarControlEx();
            this.navBarGroupFile = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarItemOpen = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarItemReload = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarItemSave = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarItemLoadFromProfile = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarItemSaveToProfile = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarItemDeleteProfile = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarGroupView = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarItemPageOriginal = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarItemFullPage = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarItemZoomHeight = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarItemZoomWidth = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarItemPagePrev = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarItemPageNext = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarGroupAction = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarItemTestSettings = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarItemHelp = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarItemExit = new DevExpress.XtraNavBar.NavBarItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.txtBlankLeft = new System.Windows.Forms.TextBox();
            this.axKView1 = new AxKViewLib.AxKView();
            this.txtBlankRight = new System.Windows.Forms.TextBox();
            this.axKView2 = new AxKViewLib.AxKView();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageVRSSettings = new System.Windows.Forms.TabPage();
            this.propertyGridControl1 = new DevExpress.XtraVerticalGrid.PropertyGridControl();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.tabPageVRSResult = new System.Windows.Forms.TabPage();
            this.txtResult = new System.Windows.Forms.TextBox();
            this.tabPageVRSManual = new System.Windows.Forms.TabPage();
            this.txtManual = new System.Windows.Forms.TextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.navBarControl1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.axKView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.axKView2)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPageVRSSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.propertyGridControl1)).BeginInit();
            this.tabPageVRSResult.SuspendLayout();
            this.tabPageVRSManual.SuspendLayout();
            this.SuspendLayout();
            // 
            // navBarControl1
            // 
            this.navBarControl1.ActiveGroup = this.navBarGroupFile;
            this.navBarControl1.AllowSelectedLink = true;
            this.navBarControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.navBarControl1.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
            this.navBarGroupFile,
            this.navBarGroupView,
            this.navBarGroupAction});
            this.navBarControl1.Items.AddRange(new DevExpress.XtraNavBar.NavBarItem[] {
            this.navBarItemOpen,
            this.navBarItemReload,
            this.navBarItemSave,
            this.navBarItemLoadFromProfile,
            this.navBarItemSaveToProfile,
            this.navBarItemExit,
            this.navBarItemFullPage,
            this.navBarItemPageOriginal,
            this.navBarItemTestSettings,
            this.navBarItemZoomHeight,
            this.navBarItemZoomWidth,
            this.navBarItemDeleteProfile,
            this.navBarItemPageNext,
            this.navBarItemPagePrev,
            this.navBarItemHelp});
            this.navBarControl1.Location = new System.Drawing.Point(0, 0);
            this.navBarControl1.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Style3D;
            this.navBarControl1.LookAndFeel.UseDefaultLookAndFeel = false;
            this.navBarControl1.Name = "navBarControl1";
            this.navBarControl1.OptionsNavPane.ExpandedWidth = 137;
            this.navBarControl1.Size = new System.Drawing.Size(263, 412);
            this.navBarControl1.SmallImages = this.imageList1;
            this.navBarControl1.TabIndex = 0;
            this.navBarControl1.TabStop = true;
            this.navBarControl1.Text = "navBarControl1";
            this.navBarControl1.Click += new System.EventHandler(this.navBarControl1_Click);
            // 
            // navBarGroupFile
            // 
            this.navBarGroupFile.Caption = "#File";
            this.navBarGroupFile.Expanded = true;
            this.navBarGroupFile.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.SmallIconsText;
            this.navBarGroupFile.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemOpen),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemReload),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemSave),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemLoadFromProfile),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemSaveToProfile),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemDeleteProfile)});
            this.navBarGroupFile.Name = "navBarGroupFile";
            // 
            // navBarItemOpen
            // 
            this.navBarItemOpen.Appearance.Options.UseTextOptions = true;
            this.navBarItemOpen.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
            this.navBarItemOpen.Caption = "#Open Image File";
            this.navBarItemOpen.Name = "navBarItemOpen";
            this.navBarItemOpen.SmallImageIndex = 2;
            this.navBarItemOpen.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarItemOpen_LinkClicked);
            // 
            // navBarItemReload
            // 
            this.navBarItemReload.Appearance.Options.UseTextOptions = true;
            this.navBarItemReload.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
            this.navBarItemReload.Caption = "#Reload Previous VRS Parameters";
            this.navBarItemReload.Name = "navBarItemReload";
            this.navBarItemReload.SmallImageIndex = 0;
            this.navBarItemReload.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarItemReload_LinkClicked);
            // 
            // navBarItemSave
            // 
            this.navBarItemSave.Appearance.Options.UseTextOptions = true;
            this.navBarItemSave.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
            this.navBarItemSave.Caption = "#Save Current VRS Parameters";
            this.navBarItemSave.Name = "navBarItemSave";
            this.navBarItemSave.SmallImageIndex = 1;
            this.navBarItemSave.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarItemSave_LinkClicked);
            // 
            // navBarItemLoadFromProfile
            // 
            this.navBarItemLoadFromProfile.Appearance.Options.UseTextOptions = true;
            this.navBarItemLoadFromProfile.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
            this.navBarItemLoadFromProfile.Caption = "#Load VRS Parameters From Profile";
            this.navBarItemLoadFromProfile.Name = "navBarItemLoadFromProfile";
            this.navBarItemLoadFromProfile.SmallImageIndex = 16;
            this.navBarItemLoadFromProfile.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarItemLoadFromProfile_LinkClicked);
            // 
            // navBarItemSaveToProfile
            // 
            this.navBarItemSaveToProfile.Appearance.Options.UseTextOptions = true;
            this.navBarItemSaveToProfile.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
            this.navBarItemSaveToProfile.Caption = "#Save VRS Parameters To Profile";
            this.navBarItemSaveToProfile.Name = "navBarItemSaveToProfile";
            this.navBarItemSaveToProfile.SmallImageIndex = 14;
            this.navBarItemSaveToProfile.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarItemSaveToProfile_LinkClicked);
            // 
            // navBarItemDeleteProfile
            // 
            this.navBarItemDeleteProfile.Appearance.Options.UseTextOptions = true;
            this.navBarItemDeleteProfile.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
            this.navBarItemDeleteProfile.AppearancePressed.Options.UseTextOptions = true;
            this.navBarItemDeleteProfile.AppearancePressed.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
            this.navBarItemDeleteProfile.Caption = "#Delete Profile";
            this.navBarItemDeleteProfile.Name = "navBarItemDeleteProfile";
            this.navBarItemDeleteProfile.SmallImageIndex = 15;
            this.navBarItemDeleteProfile.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarItemDeleteProfile_LinkClicked);
            // 
            // navBarGroupView
            // 
            this.navBarGroupView.Caption = "#View";
            this.navBarGroupView.Expanded = true;
            this.navBarGroupView.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.SmallIconsText;
            this.navBarGroupView.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemPageOriginal),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemFullPage),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemZoomHeight),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemZoomWidth),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemPagePrev),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemPageNext)});
            this.navBarGroupView.Name = "navBarGroupView";
            // 
            // navBarItemPageOriginal
            // 
            this.navBarItemPageOriginal.Appearance.Options.UseTextOptions = true;
            this.navBarItemPageOriginal.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
            this.navBarItemPageOriginal.Caption = "#Original Size";
            this.navBarItemPageOriginal.Enabled = false;
            this.navBarItemPageOriginal.Name = "navBarItemPageOriginal";
            this.navBarItemPageOriginal.SmallImageIndex = 5;
            this.navBarItemPageOriginal.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarItemPageOriginal_LinkClicked);
            // 
            // navBarItemFullPage
            // 
            this.navBarItemFullPage.Appearance.Options.UseTextOptions = true;
            this.navBarItemFullPage.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
            this.navBarItemFullPage.Caption = "#Full Page";
            this.navBarItemFullPage.Enabled = false;
            this.navBarItemFullPage.Name = "navBarItemFullPage";
            this.navBarItemFullPage.SmallImageIndex = 4;
            this.navBarItemFullPage.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarItemFullPage_LinkClicked);
            // 
            // navBarItemZoomHeight
            // 
            this.navBarItemZoomHeight.Appearance.Options.UseTextOptions = true;
            this.navBarItemZoomHeight.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
            this.navBarItemZoomHeight.Caption = "#Zoom Page Height";
            this.navBarItemZoomHeight.Enabled = false;
            this.navBarItemZoomHeight.Name = "navBarItemZoomHeight";
            this.navBarItemZoomHeight.SmallImageIndex = 6;
            this.navBarItemZoomHeight.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarItemZoomIn_LinkClicked);
            // 
            // navBarItemZoomWidth
            // 
            this.navBarItemZoomWidth.Appearance.Options.UseTextOptions = true;
            this.navBarItemZoomWidth.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
            this.navBarItemZoomWidth.Caption = "#Zoom Page Width";
            this.navBarItemZoomWidth.Enabled = false;
            this.navBarItemZoomWidth.Name = "navBarItemZoomWidth";
            this.navBarItemZoomWidth.SmallImageIndex = 7;
            this.navBarItemZoomWidth.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarItemZoomOut_LinkClicked);
            // 
            // navBarItemPagePrev
            // 
            this.navBarItemPagePrev.Appearance.Options.UseTextOptions = true;
            this.navBarItemPagePrev.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
            this.navBarItemPagePrev.Caption = "#Previous Page";
            this.navBarItemPagePrev.Enabled = false;
            this.navBarItemPagePrev.Name = "navBarItemPagePrev";
            this.navBarItemPagePrev.SmallImageIndex = 9;
            this.navBarItemPagePrev.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarItemPagePrev_LinkClicked);
            // 
            // navBarItemPageNext
            // 
            this.navBarItemPageNext.Appearance.Options.UseTextOptions = true;
            this.navBarItemPageNext.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
            this.navBarItemPageNext.Caption = "#Next Page";
            this.navBarItemPageNext.Enabled = false;
            this.navBarItemPageNext.Name = "navBarItemPageNext";
            this.navBarItemPageNext.SmallImageIndex = 8;
            this.navBarItemPageNext.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarItemPageNext_LinkClicked);
            // 
            // navBarGroupAction
            // 
            this.navBarGroupAction.Caption = "#Action";
            this.navBarGroupAction.Expanded = true;
            this.navBarGroupAction.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.SmallIconsText;
            this.navBarGroupAction.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemTestSettings),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemHelp),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemExit)});
            this.navBarGroupAction.Name = "navBarGroupAction";
            // 
            // navBarItemTestSettings
            // 
            this.navBarItemTestSettings.Appearance.Options.UseTextOptions = true;
            this.navBarItemTestSettings.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
            this.navBarItemTestSettings.Caption = "#Test Current Settings";
            this.navBarItemTestSettings.Enabled = false;
            this.navBarItemTestSettings.Name = "navBarItemTestSettings";
            this.navBarItemTestSettings.SmallImageIndex = 3;
            this.navBarItemTestSettings.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarItemTestSettings_LinkClicked);
            // 
            // navBarItemHelp
            // 
            this.navBarItemHelp.Appearance.Options.UseTextOptions = true;
            this.navBarItemHelp.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
            this.navBarItemHelp.Caption = "&Help";
            this.navBarItemHelp.Name = "navBarItemHelp";
            this.navBarItemHelp.SmallImageIndex = 18;
            this.navBarItemHelp.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarItemHelp_LinkClicked);
            // 
            // navBarItemExit
            // 
            this.navBarItemExit.Appearance.Options.UseTextOptions = true;
            this.navBarItemExit.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
            this.navBarItemExit.Caption = "#Exit";
            this.navBarItemExit.Name = "navBarItemExit";
            this.navBarItemExit.SmallImageIndex = 17;
            this.navBarItemExit.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarItemExit_LinkClicked);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Defaults.png");
            this.imageList1.Images.SetKeyName(1, "saveFile.png");
            this.imageList1.Images.SetKeyName(2, "openFile.png");
            this.imageList1.Images.SetKeyName(3, "InsertPictureHS.png");
            this.imageList1.Images.SetKeyName(4, "ZoomFullPage.png");
            this.imageList1.Images.SetKeyName(5, "ZoomOrigSize.png");
            this.imageList1.Images.SetKeyName(6, "ZoomPageHeight.png");
            this.imageList1.Images.SetKeyName(7, "ZoomPageWidth.png");
            this.imageList1.Images.SetKeyName(8, "NextPageHS.png");
            this.imageList1.Images.SetKeyName(9, "PreviousPageHS.png");
            this.imageList1.Images.SetKeyName(10, "CheckedEnabled.png");
            this.imageList1.Images.SetKeyName(11, "UncheckedEnabled.png");
            this.imageList1.Images.SetKeyName(12, "CheckedDisbaled.png");
            this.imageList1.Images.SetKeyName(13, "UncheckedDisabled.png");
            this.imageList1.Images.SetKeyName(14, "SaveToProfile.png");
            this.imageList1.Images.SetKeyName(15, "DeleteProfile.png");
            this.imageList1.Images.SetKeyName(16, "OpenFromProfile.png");
            this.imageList1.Images.SetKeyName(17, "exit.png");
            this.imageList1.Images.SetKeyName(18, "Help.png");
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer3);
            this.splitContainer1.Size = new System.Drawing.Size(792, 677);
            this.splitContainer1.SplitterDistance = 261;
            this.splitContainer1.TabIndex = 0;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Panel1.AutoScroll = true;
            this.splitContainer2.Panel1.Controls.Add(this.txtBlankLeft);
            this.splitContainer2.Panel1.Controls.Add(this.axKView1);
            this.splitContainer2.Panel2.AutoScroll = true;
            this.splitContainer2.Panel2.Controls.Add(this.txtBlankRight);
            this.splitContainer2.Panel2.Controls.Add(this.axKView2);
            this.splitContainer2.Size = new System.Drawing.Size(792, 261);
            this.splitContainer2.SplitterDistance = 402;
            this.splitContainer2.TabIndex = 0;
            // 
            // txtBlankLeft
            // 
            this.txtBlankLeft.BackColor = System.Drawing.SystemColors.Control;
            this.txtBlankLeft.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtBlankLeft.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.txtBlankLeft.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBlankLeft.ForeColor = System.Drawing.Color.Red;
            this.txtBlankLeft.Location = new System.Drawing.Point(0, 242);
            this.txtBlankLeft.Multiline = true;
            this.txtBlankLeft.Name = "txtBlankLeft";
            this.txtBlankLeft.ReadOnly = true;
            this.txtBlankLeft.Size = new System.Drawing.Size(402, 19);
            this.txtBlankLeft.TabIndex = 4;
            this.txtBlankLeft.TabStop = false;
            this.txtBlankLeft.Visible = false;
            // 
            // axKView1
            // 
            this.axKView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axKView1.Location = new System.Drawing.Point(0, 0);
            this.axKView1.Name = "axKView1";
            this.axKView1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axKView1.OcxState")));
            this.axKView1.Size = new System.Drawing.Size(402, 261);
            this.axKView1.TabIndex = 0;
            // 
            // txtBlankRight
            // 
            this.txtBlankRight.BackColor = System.Drawing.SystemColors.Control;
            this.txtBlankRight.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtBlankRight.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.txtBlankRight.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBlankRight.ForeColor = System.Drawing.Color.Red;
            this.txtBlankRight.Location = new System.Drawing.Point(0, 242);
            this.txtBlankRight.Multiline = true;
            this.txtBlankRight.Name = "txtBlankRight";
            this.txtBlankRight.ReadOnly = true;
            this.txtBlankRight.Size = new System.Drawing.Size(386, 19);
            this.txtBlankRight.TabIndex = 3;
            this.txtBlankRight.TabStop = false;
            this.txtBlankRight.Text = "This page has been detected as blank. The connector removes such pages before import.";
            this.txtBlankRight.Visible = false;
            // 
            // axKView2
            // 
            this.axKView2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axKView2.Location = new System.Drawing.Point(0, 0);
            this.axKView2.Name = "axKView2";
            this.axKView2.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axKView2.OcxState")));
            this.axKView2.Size = new System.Drawing.Size(386, 261);
            this.axKView2.TabIndex = 0;
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.Location = new System.Drawing.Point(0, 0);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Panel1.Controls.Add(this.navBarControl1);
            this.splitContainer3.Panel2.Controls.Add(this.tabControl1);
            this.splitContainer3.Size = new System.Drawing.Size(792, 412);
            this.splitContainer3.SplitterDistance = 263;
            this.splitContainer3.TabIndex = 0;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageVRSSettings);
            this.tabControl1.Controls.Add(this.tabPageVRSResult);
            this.tabControl1.Controls.Add(this.tabPageVRSManual);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(525, 412);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPageVRSSettings
            // 
            this.tabPageVRSSettings.Controls.Add(this.propertyGridControl1);
            this.tabPageVRSSettings.Location = new System.Drawing.Point(4, 22);
            this.tabPageVRSSettings.Name = "tabPageVRSSettings";
            this.tabPageVRSSettings.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageVRSSettings.Size = new System.Drawing.Size(517, 386);
            this.tabPageVRSSettings.TabIndex = 0;
            this.tabPageVRSSettings.Text = "tabPage1";
            this.tabPageVRSSettings.UseVisualStyleBackColor = true;
            // 
            // propertyGridControl1
            // 
            this.propertyGridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGridControl1.Location = new System.Drawing.Point(3, 3);
            this.propertyGridControl1.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.propertyGridControl1.LookAndFeel.UseDefaultLookAndFeel = false;
            this.propertyGridControl1.Name = "propertyGridControl1";
            this.propertyGridControl1.OptionsBehavior.CopyToClipboardWithRowHeaders = false;
            this.propertyGridControl1.OptionsBehavior.ResizeRowHeaders = false;
            this.propertyGridControl1.OptionsBehavior.UseTabKey = false;
            this.propertyGridControl1.Size = new System.Drawing.Size(511, 380);
            this.propertyGridControl1.TabIndex = 0;
            this.propertyGridControl1.ToolTipController = this.toolTipController1;
            this.propertyGridControl1.TreeButtonStyle = DevExpress.XtraVerticalGrid.TreeButtonStyle.TreeView;
            this.propertyGridControl1.CellValueChanged += new DevExpress.XtraVerticalGrid.Events.CellValueChangedEventHandler(this.propertyGridControl1_CellValueChanged);
            this.propertyGridControl1.RecordCellStyle += new DevExpress.XtraVerticalGrid.Events.GetCustomRowCellStyleEventHandler(this.propertyGridControl1_RecordCellStyle);
            this.propertyGridControl1.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.propertyGridControl1_ShowingEditor);
            // 
            // toolTipController1
            // 
            this.toolTipController1.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController1_GetActiveObjectInfo);
            // 
            // tabPageVRSResult
            // 
            this.tabPageVRSResult.Controls.Add(this.txtResult);
            this.tabPageVRSResult.Location = new System.Drawing.Point(4, 22);
            this.tabPageVRSResult.Name = "tabPageVRSResult";
            this.tabPageVRSResult.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageVRSResult.Size = new System.Drawing.Size(517, 386);
            this.tabPageVRSResult.TabIndex = 1;
            this.tabPageVRSResult.Text = "tabPage2";
            this.tabPageVRSResult.UseVisualStyleBackColor = true;
            // 
            // txtResult
            // 
            this.txtResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtResult.Location = new System.Drawing.Point(3, 3);
            this.txtResult.Multiline = true;
            this.txtResult.Name = "txtResult";
            this.txtResult.ReadOnly = true;
            this.txtResult.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtResult.Size = new System.Drawing.Size(511, 380);
            this.txtResult.TabIndex = 0;
            // 
            // tabPageVRSManual
            // 
            this.tabPageVRSManual.Controls.Add(this.txtManual);
            this.tabPageVRSManual.Location = new System.Drawing.Point(4, 22);
            this.tabPageVRSManual.Name = "tabPageVRSManual";
            this.tabPageVRSManual.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageVRSManual.Size = new System.Drawing.Size(517, 386);
            this.tabPageVRSManual.TabIndex = 2;
            this.tabPageVRSManual.Text = "tabPage3";
            this.tabPageVRSManual.UseVisualStyleBackColor = true;
            // 
            // txtManual
            // 
            this.txtManual.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtManual.Location = new System.Drawing.Point(3, 3);
            this.txtManual.Multiline = true;
            this.txtManual.Name = "txtManual";
            this.txtManual.ReadOnly = true;
            this.txtManual.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtManual.Size = new System.Drawing.Size(511, 380);
            this.txtManual.TabIndex = 1;
            // 
            // frmVrsSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(792, 677);
            this.Controls.Add(this.splitContainer1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "frmVrsSettings";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "VRS Settings";
            this.Shown += new System.EventHandler(this.frmVrsSettings_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmVrsSettings_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmVrsSettings_FormClosing);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frmVrsSettings_HelpRequested);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmVrsSettings_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.navBarControl1)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel1.PerformLayout();
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.axKView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.axKView2)).EndInit();
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            this.splitContainer3.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPageVRSSettings.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.propertyGridControl1)).EndInit();
            this.tabPageVRSResult.ResumeLayout(false);
            this.tabPageVRSResult.PerformLayout();
            this.tabPageVRSManual.ResumeLayout(false);
            this.tabPageVRSManual.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
