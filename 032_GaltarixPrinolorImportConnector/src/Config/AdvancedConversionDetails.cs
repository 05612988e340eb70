/*
 * Provides a dialog that edits the advanced conversion settings of one destination configuration
 * through a DevExpress property grid. The constructor fills a working AdvConversionDetails from
 * the destination's sections and wraps it in a KfxConveterGrid. CreatePropertyGridRows builds the
 * grid rows by reflecting over that type's attributes and groups them under fifteen category rows.
 * Condition attributes disable rows according to other properties' values, and these are rechecked
 * whenever a True/False dropdown changes. Save converts the grid object back, writes each section
 * into the destination configuration and calls SaveConfig. Reset swaps in default objects and
 * leaves the stored configuration alone until Save.
 */
namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;
    using Galtarix.Common.DORVOLINLog;
    using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
    using Galtarix.PRINOLOR.ImportConnector.Config.Properties;
    using DevExpress.LookAndFeel;
    using DevExpress.Utils;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraVerticalGrid;
    using DevExpress.XtraVerticalGrid.Rows;

    /// <summary>
    /// Configuration window for advanced conversion settings using PropertyGridControl.
    /// </summary>
    public class AdvancedConversionDetails : Form
    {
        /// <summary>
        /// For logging purposes.
        /// </summary>
        private Logger _logger = Logger.GetLoggerInstance(typeof(AdvancedConversionDetails));

        /// <summary>
        /// Root XSD Objects
        /// </summary>
        private AdvConversionDetails advConversionDetails = new AdvConversionDetails();

        /// <summary>
        /// Setting object defined for Property Grid
        /// </summary>
        private KfxConveterGrid kfxgrid = new KfxConveterGrid();

        /// <summary>
        /// Backing field for IsDirty, which lets callers read it after the dialog closes.
        /// </summary>
        private bool _isDirty;
        public bool IsDirty { get { return _isDirty; } }

        /// <summary>
        /// Live destination configuration; Save_Click writes the edited sections into its
        /// AdvancedConversionDetails, and the constructor reads them from there.
        /// </summary>
        private DestinationConfig _destinationConfiguration;
        /// <summary>
        /// Configuration owner whose SaveConfig persists the changes once Save_Click has copied
        /// them into _destinationConfiguration.
        /// </summary>
        private ConfigInfo _config;

        /// <summary>
        /// Designer container; Dispose releases it together with the tooltip controller registered
        /// in it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Because this button field is named Close, it hides the inherited Form.Close method, so
        /// the form closes itself through base.Close().
        /// </summary>
        private System.Windows.Forms.Button Close;
        private System.Windows.Forms.Button Save;
        /// <summary>
        /// Supplies the grid's tooltips; its GetActiveObjectInfo handler builds the hint text for
        /// the row under the mouse.
        /// </summary>
        private DevExpress.Utils.ToolTipController toolTipController1;
        /// <summary>
        /// Grid that shows kfxgrid; its rows are built by hand rather than generated from the
        /// selected object.
        /// </summary>
        private DevExpress.XtraVerticalGrid.PropertyGridControl propertyGridControl1;
        private System.Windows.Forms.Button Reset;

        /// <summary>
        /// Builds the dialog from a destination configuration and the object that persists it; the
        /// grid shows a working object, so nothing in the destination changes until Save is
        /// clicked.
        /// </summary>
        public AdvancedConversionDetails(DestinationConfig destinationConfiguration, ConfigInfo configuration)
        {
            _config = configuration;
            _destinationConfiguration = destinationConfiguration;

            // Start every section from a fresh default object, so a section that is null in the
            // destination still gets a full set of grid values.
            advConversionDetails.GENERAL = new GENERAL();
            advConversionDetails.EML2PDF = new EML2PDF();
            advConversionDetails.PDF2PDF = new PDF2PDF();
            advConversionDetails.TEXT2PDF = new TEXT2PDF();
            advConversionDetails.EXCEL2PDF = new EXCEL2PDF();
            advConversionDetails.HTML2PDF = new HTML2PDF();
            advConversionDetails.MHT2PDF = new MHT2PDF();
            advConversionDetails.EXTERNALRESOURCELOADING = new EXTERNALRESOURCELOADING();
            advConversionDetails.PDF2PDFA = new PDF2PDFA();
            advConversionDetails.DOC2HTML = new DOC2HTML();
            advConversionDetails.DOC2PDF = new DOC2PDF();
            advConversionDetails.FLATTENXFA = new FLATTENXFA();
            advConversionDetails.ANY2PDF = new ANY2PDF();
            advConversionDetails.SKIPCONVERSION = new SKIPCONVERSION();
            advConversionDetails.PDFCONCATENATION = new PDFCONCATENATION();

            // Each section is passed to Util.CopyTo only when the destination actually has it; a
            // null section keeps the default object created above.
            if (_destinationConfiguration.AdvancedConversionDetails.GENERAL != null)
            {
                Util.CopyTo(_destinationConfiguration.AdvancedConversionDetails.GENERAL, advConversionDetails.GENERAL);
            }

            if (_destinationConfiguration.AdvancedConversionDetails.EML2PDF != null)
            {
                Util.CopyTo(_destinationConfiguration.AdvancedConversionDetails.EML2PDF, advConversionDetails.EML2PDF);
            }

            if (_destinationConfiguration.AdvancedConversionDetails.PDF2PDF != null)
            {
                Util.CopyTo(_destinationConfiguration.AdvancedConversionDetails.PDF2PDF, advConversionDetails.PDF2PDF);
            }

            if (_destinationConfiguration.AdvancedConversionDetails.TEXT2PDF != null)
            {
                Util.CopyTo(_destinationConfiguration.AdvancedConversionDetails.TEXT2PDF, advConversionDetails.TEXT2PDF);
            }

            if (_destinationConfiguration.AdvancedConversionDetails.EXCEL2PDF != null)
            {
                Util.CopyTo(_destinationConfiguration.AdvancedConversionDetails.EXCEL2PDF, advConversionDetails.EXCEL2PDF);
            }

            if (_destinationConfiguration.AdvancedConversionDetails.HTML2PDF != null)
            {
                Util.CopyTo(_destinationConfiguration.AdvancedConversionDetails.HTML2PDF, advConversionDetails.HTML2PDF);
            }

            if (_destinationConfiguration.AdvancedConversionDetails.MHT2PDF != null)
            {
                Util.CopyTo(_destinationConfiguration.AdvancedConversionDetails.MHT2PDF, advConversionDetails.MHT2PDF);
            }

            if (_destinationConfiguration.AdvancedConversionDetails.EXTERNALRESOURCELOADING != null)
            {
                Util.CopyTo(_destinationConfiguration.AdvancedConversionDetails.EXTERNALRESOURCELOADING, advConversionDetails.EXTERNALRESOURCELOADING);
            }

            if (_destinationConfiguration.AdvancedConversionDetails.PDF2PDFA != null)
            {
                Util.CopyTo(_destinationConfiguration.AdvancedConversionDetails.PDF2PDFA, advConversionDetails.PDF2PDFA);
            }

            if (_destinationConfiguration.AdvancedConversionDetails.DOC2HTML != null)
            {
                Util.CopyTo(_destinationConfiguration.AdvancedConversionDetails.DOC2HTML, advConversionDetails.DOC2HTML);
            }

            if (_destinationConfiguration.AdvancedConversionDetails.DOC2PDF != null)
            {
                Util.CopyTo(_destinationConfiguration.AdvancedConversionDetails.DOC2PDF, advConversionDetails.DOC2PDF);
            }

            if (_destinationConfiguration.AdvancedConversionDetails.FLATTENXFA != null)
            {
                Util.CopyTo(_destinationConfiguration.AdvancedConversionDetails.FLATTENXFA, advConversionDetails.FLATTENXFA);
            }

            if (_destinationConfiguration.AdvancedConversionDetails.ANY2PDF != null)
            {
                Util.CopyTo(_destinationConfiguration.AdvancedConversionDetails.ANY2PDF, advConversionDetails.ANY2PDF);
            }

            if (_destinationConfiguration.AdvancedConversionDetails.SKIPCONVERSION != null)
            {
                Util.CopyTo(_destinationConfiguration.AdvancedConversionDetails.SKIPCONVERSION, advConversionDetails.SKIPCONVERSION);
            }

            if (_destinationConfiguration.AdvancedConversionDetails.PDFCONCATENATION != null)
            {
                Util.CopyTo(_destinationConfiguration.AdvancedConversionDetails.PDFCONCATENATION, advConversionDetails.PDFCONCATENATION);
            }

            // Must run before the grid is touched below, because it creates propertyGridControl1
            // and the buttons.
            this.InitializeComponent();
 
            // Replaces the designer icon set in InitializeComponent, so it has to come after that
            // call; under the PRINOLOR brand the designer icon stays.
            if (!BrandProviderRegistry.IsPRINOLOR)
            {
                this.Icon = Resources.Icon;
            }

            // Rows are created before SelectedObject is assigned, so each EditorRow binds by its
            // field name to the matching KfxConveterGrid property.
            this.CreatePropertyGridRows();

            // With auto generation off, only the rows built in CreatePropertyGridRows appear,
            // grouped under their category rows.
            this.propertyGridControl1.AutoGenerateRows = false;

            // Replaces the field's initial empty grid object with one built from the loaded
            // sections; EnablePropertygridRow reads this instance, so it must be assigned before
            // the loop below.
            this.kfxgrid = new KfxConveterGrid(advConversionDetails);
            this.propertyGridControl1.SelectedObject = this.kfxgrid;

             // Enable/disable the properties based on conditions defined in derived setting object.
            foreach (System.Reflection.PropertyInfo prop in typeof(KfxConveterGrid).GetProperties())
            {
                // Each call can only disable a row, and all rows start enabled, so after this loop
                // exactly the rows whose conditions fail are disabled.
                this.EnablePropertygridRow(prop.Name);
            }
        }

        /// <summary>
        /// Builds the grid layout by reflection: each public KfxConveterGrid property that carries
        /// a Description attribute becomes an editor row under the category row that its Category
        /// attribute names.
        /// </summary>
        private void CreatePropertyGridRows()
        {
            // The captions of these category rows are the section names themselves and are not
            // looked up in the resources.
            CategoryRow generalPropertyCategory = new CategoryRow("GENERAL");
            CategoryRow email2pdfPropertyCategory = new CategoryRow("EML2PDF");
            CategoryRow pdf2pdfPropertyCategory = new CategoryRow("PDF2PDF");
            CategoryRow text2pdfPropertyCategory = new CategoryRow("TEXT2PDF");
            CategoryRow excel2pdfPropertyCategory = new CategoryRow("EXCEL2PDF");
            CategoryRow html2pdfPropertyCategory = new CategoryRow("HTML2PDF");
            CategoryRow mht2pdfPropertyCategory = new CategoryRow("MHT2PDF");
            CategoryRow externalResourceLoadingPropertyCategory = new CategoryRow("EXTERNALRESOURCELOADING");
            CategoryRow pdf2pdfaPropertyCategory = new CategoryRow("PDF2PDFA");
            CategoryRow doc2htmlPropertyCategory = new CategoryRow("DOC2HTML");
            CategoryRow doc2pdfPropertyCategory = new CategoryRow("DOC2PDF");
            CategoryRow flattenxfaPropertyCategory = new CategoryRow("FLATTENXFA");
            CategoryRow ant2pdfPropertyCategory = new CategoryRow("ANY2PDF");
            CategoryRow skipConversionPropertyCategory = new CategoryRow("SKIPCONVERSION");
            CategoryRow pdfConcatenationPropertyCategory = new CategoryRow("PDFCONCATENATION");

            // The order of these Add calls sets the order in which the sections appear in the
            // grid.
            this.propertyGridControl1.Rows.Add(generalPropertyCategory);
            this.propertyGridControl1.Rows.Add(email2pdfPropertyCategory);
            this.propertyGridControl1.Rows.Add(pdf2pdfPropertyCategory);
            this.propertyGridControl1.Rows.Add(text2pdfPropertyCategory);
            this.propertyGridControl1.Rows.Add(excel2pdfPropertyCategory);
            this.propertyGridControl1.Rows.Add(html2pdfPropertyCategory);
            this.propertyGridControl1.Rows.Add(mht2pdfPropertyCategory);
            this.propertyGridControl1.Rows.Add(externalResourceLoadingPropertyCategory);
            this.propertyGridControl1.Rows.Add(pdf2pdfaPropertyCategory);
            this.propertyGridControl1.Rows.Add(doc2htmlPropertyCategory);
            this.propertyGridControl1.Rows.Add(doc2pdfPropertyCategory);
            this.propertyGridControl1.Rows.Add(flattenxfaPropertyCategory);
            this.propertyGridControl1.Rows.Add(ant2pdfPropertyCategory);
            this.propertyGridControl1.Rows.Add(skipConversionPropertyCategory);
            this.propertyGridControl1.Rows.Add(pdfConcatenationPropertyCategory);

            foreach (System.Reflection.PropertyInfo prop in typeof(KfxConveterGrid).GetProperties())
            {
                EditorRow allEditor = null;
                Console.WriteLine(prop.Name);
                // Only the first Description attribute is read; its text is used as a resource
                // key, not as the caption itself.
                object[] DescAttributes = prop.GetCustomAttributes(typeof(DescriptionAttribute), false);
                KFXParameterAttribute[] ParaAttributes = (KFXParameterAttribute[])prop.GetCustomAttributes(typeof(KFXParameterAttribute), false);

                // to check the Description attribute
                if (DescAttributes != null && DescAttributes[0] != null)
                {
                    // The property name becomes the row's field name, which binds the row to that
                    // property and is the key later used by GetRowByFieldName and by the Hint_
                    // tooltip lookup.
                    allEditor = new EditorRow(prop.Name);
                    // The caption is the localized resource string whose key equals the
                    // Description text.
                    allEditor.Properties.Caption = global::Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.ResourceManager.GetString(((DescriptionAttribute)DescAttributes[0]).Description);
                }

                if (allEditor != null)
                {
                    // The row's section is read from the first Category attribute and compared
                    // below against fifteen fixed strings.
                    object[] CatAttribute = prop.GetCustomAttributes(typeof(CategoryAttribute), false);

                    // Create dropdown for boolean values
                    if (prop.PropertyType.Equals(typeof(bool)))
                    {
                        // Bool properties get a two-item dropdown that maps the captions True and
                        // False to the values true and false, instead of a free-text editor.
                        RepositoryItemImageComboBox riImageCombo = new RepositoryItemImageComboBox();
                        ImageComboBoxItem comboItem = new ImageComboBoxItem("True", true);
                        riImageCombo.Items.Add(comboItem);
                        comboItem = new ImageComboBoxItem("False", false);
                        riImageCombo.Items.Add(comboItem);
                        allEditor.Properties.RowEdit = riImageCombo;
                        // Only bool rows fire this handler, so only changes to bool properties
                        // re-evaluate dependent rows through ReverseLookupCondition.
                        riImageCombo.EditValueChanged += new EventHandler(this.riImageCombo_EditValueChanged);
                    }

                    // Each comparison is an exact, case-sensitive string match; for example
                    // Category "KFXParameterCategoryPdf2Pdf" places the row under the PDF2PDF
                    // category. A row whose category matches none of the fifteen strings is never
                    // added to the grid.
                    if (CatAttribute != null && CatAttribute[0] != null)
                    {
                        if ("KFXParameterCategoryGeneral" == ((CategoryAttribute)CatAttribute[0]).Category)
                        {
                            generalPropertyCategory.ChildRows.Add(allEditor);
                        }

                        if ("KFXParameterCategoryEml2Pdf" == ((CategoryAttribute)CatAttribute[0]).Category)
                        {
                            email2pdfPropertyCategory.ChildRows.Add(allEditor);
                        }

                        if ("KFXParameterCategoryPdf2Pdf" == ((CategoryAttribute)CatAttribute[0]).Category)
                        {
                            pdf2pdfPropertyCategory.ChildRows.Add(allEditor);
                        }

                        if ("KFXParameterCategoryText2Pdf" == ((CategoryAttribute)CatAttribute[0]).Category)
                        {
                            text2pdfPropertyCategory.ChildRows.Add(allEditor);
                        }

                        if ("KFXParameterCategoryExcel2Pdf" == ((CategoryAttribute)CatAttribute[0]).Category)
                        {
                            excel2pdfPropertyCategory.ChildRows.Add(allEditor);
                        }

                        if ("KFXParameterCategoryHtml2Pdf" == ((CategoryAttribute)CatAttribute[0]).Category)
                        {
                            html2pdfPropertyCategory.ChildRows.Add(allEditor);
                        }

                        if ("KFXParameterCategoryMht2Pdf" == ((CategoryAttribute)CatAttribute[0]).Category)
                        {
                            mht2pdfPropertyCategory.ChildRows.Add(allEditor);
                        }

                        if ("KFXParameterCategoryExternalResourceLoading" == ((CategoryAttribute)CatAttribute[0]).Category)
                        {
                            externalResourceLoadingPropertyCategory.ChildRows.Add(allEditor);
                        }

                        if ("KFXParameterCategoryPdf2PdfA" == ((CategoryAttribute)CatAttribute[0]).Category)
                        {
                            pdf2pdfaPropertyCategory.ChildRows.Add(allEditor);
                        }

                        if ("KFXParameterCategoryDoc2Html" == ((CategoryAttribute)CatAttribute[0]).Category)
                        {
                            doc2htmlPropertyCategory.ChildRows.Add(allEditor);
                        }

                        if ("KFXParameterCategoryDoc2Pdf" == ((CategoryAttribute)CatAttribute[0]).Category)
                        {
                            doc2pdfPropertyCategory.ChildRows.Add(allEditor);
                        }

                        if ("KFXParameterCategoryFlattenXfa" == ((CategoryAttribute)CatAttribute[0]).Category)
                        {
                            flattenxfaPropertyCategory.ChildRows.Add(allEditor);
                        }

                        if ("KFXParameterCategoryAny2Pdf" == ((CategoryAttribute)CatAttribute[0]).Category)
                        {
                            ant2pdfPropertyCategory.ChildRows.Add(allEditor);
                        }

                        if ("KFXParameterCategorySkipConversion" == ((CategoryAttribute)CatAttribute[0]).Category)
                        {
                            skipConversionPropertyCategory.ChildRows.Add(allEditor);
                        }

                        if ("KFXParameterCategoryPdfConcatenation" == ((CategoryAttribute)CatAttribute[0]).Category)
                        {
                            pdfConcatenationPropertyCategory.ChildRows.Add(allEditor);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Calls base.Close() because the Close field hides the inherited method.
        /// </summary>
        private void Exit()
        {
            base.Close();
        }

        /// <summary>
        /// Shows a per-row hint when the mouse is over a row's header or value cell; other hit
        /// areas get no tooltip.
        /// </summary>
        private void toolTipController1_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            PropertyGridControl grid = e.SelectedControl as PropertyGridControl;
            if (grid != null)
            {
                // Translates the mouse position into the grid element under it.
                VGridHitInfo info = grid.CalcHitInfo(e.ControlMousePosition);
                if (info.HitInfoType == HitInfoTypeEnum.ValueCell || info.HitInfoType == HitInfoTypeEnum.HeaderCell)
                {
                    if (info.Row != null && info.Row.Properties != null)
                    {
                        // The hint is the resource string named Hint_ plus the row's field name;
                        // for a property named Foo the key is Hint_Foo.
                        string msg = global::Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.ResourceManager.GetString("Hint_" + info.Row.Properties.FieldName);
                        e.Info = new ToolTipControlInfo(grid, msg, ToolTipIconType.WindowsLogo);
                        // Places the tooltip at the mouse position converted to screen
                        // coordinates.
                        e.Info.ToolTipPosition = grid.PointToScreen(e.ControlMousePosition);
                    }
                }
            }
        }

        /// <summary>
        /// Commits the grid edits to the destination configuration and persists them; the dialog
        /// stays open afterwards.
        /// </summary>
        private void Save_Click(object sender, EventArgs e)
        {
            // The wait cursor is set back to Default only after SaveConfig returns at the end of
            // this handler.
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            // Closes any active cell editors.  This is required to prevent the form from being closed
            // without confirming the value was validated properly.
            this.propertyGridControl1.CloseEditor();

            // Convert Property Grid setting object to appropriate XSD object to legacy structures
            this.advConversionDetails = this.kfxgrid.ConvertToXSDObject();

            // Gives each null destination section an empty object, so the copy steps below always
            // have a target to write into.
            if (_destinationConfiguration.AdvancedConversionDetails.GENERAL == null)
            {
                _destinationConfiguration.AdvancedConversionDetails.GENERAL = new GENERAL();
            }

            if (_destinationConfiguration.AdvancedConversionDetails.EML2PDF == null)
            {
                _destinationConfiguration.AdvancedConversionDetails.EML2PDF = new EML2PDF();
            }

            if (_destinationConfiguration.AdvancedConversionDetails.PDF2PDF == null)
            {
                _destinationConfiguration.AdvancedConversionDetails.PDF2PDF = new PDF2PDF();
            }

            if (_destinationConfiguration.AdvancedConversionDetails.TEXT2PDF == null)
            {
                _destinationConfiguration.AdvancedConversionDetails.TEXT2PDF = new TEXT2PDF();
            }

            if (_destinationConfiguration.AdvancedConversionDetails.EXCEL2PDF == null)
            {
                _destinationConfiguration.AdvancedConversionDetails.EXCEL2PDF = new EXCEL2PDF();
            }

            if (_destinationConfiguration.AdvancedConversionDetails.HTML2PDF == null)
            {
                _destinationConfiguration.AdvancedConversionDetails.HTML2PDF = new HTML2PDF();
            }

            if (_destinationConfiguration.AdvancedConversionDetails.MHT2PDF == null)
            {
                _destinationConfiguration.AdvancedConversionDetails.MHT2PDF = new MHT2PDF();
            }

            if (_destinationConfiguration.AdvancedConversionDetails.EXTERNALRESOURCELOADING == null)
            {
                _destinationConfiguration.AdvancedConversionDetails.EXTERNALRESOURCELOADING = new EXTERNALRESOURCELOADING();
            }

            if (_destinationConfiguration.AdvancedConversionDetails.PDF2PDFA == null)
            {
                _destinationConfiguration.AdvancedConversionDetails.PDF2PDFA = new PDF2PDFA();
            }

            if (_destinationConfiguration.AdvancedConversionDetails.DOC2HTML == null)
            {
                _destinationConfiguration.AdvancedConversionDetails.DOC2HTML = new DOC2HTML();
            }

            if (_destinationConfiguration.AdvancedConversionDetails.DOC2PDF == null)
            {
                _destinationConfiguration.AdvancedConversionDetails.DOC2PDF = new DOC2PDF();
            }

            if (_destinationConfiguration.AdvancedConversionDetails.FLATTENXFA == null)
            {
                _destinationConfiguration.AdvancedConversionDetails.FLATTENXFA = new FLATTENXFA();
            }

            if (_destinationConfiguration.AdvancedConversionDetails.ANY2PDF == null)
            {
                _destinationConfiguration.AdvancedConversionDetails.ANY2PDF = new ANY2PDF();
            }

            if (_destinationConfiguration.AdvancedConversionDetails.SKIPCONVERSION == null)
            {
                _destinationConfiguration.AdvancedConversionDetails.SKIPCONVERSION = new SKIPCONVERSION();
            }

            if (_destinationConfiguration.AdvancedConversionDetails.PDFCONCATENATION == null)
            {
                _destinationConfiguration.AdvancedConversionDetails.PDFCONCATENATION = new PDFCONCATENATION();
            }

            // Copy newly created data to existing configuration object
            Util.CopyTo(this.advConversionDetails.GENERAL, _destinationConfiguration.AdvancedConversionDetails.GENERAL);
            Util.CopyTo(this.advConversionDetails.EML2PDF, _destinationConfiguration.AdvancedConversionDetails.EML2PDF);
            Util.CopyTo(this.advConversionDetails.PDF2PDF, _destinationConfiguration.AdvancedConversionDetails.PDF2PDF);
            Util.CopyTo(this.advConversionDetails.TEXT2PDF, _destinationConfiguration.AdvancedConversionDetails.TEXT2PDF);
            Util.CopyTo(this.advConversionDetails.EXCEL2PDF, _destinationConfiguration.AdvancedConversionDetails.EXCEL2PDF);
            Util.CopyTo(this.advConversionDetails.HTML2PDF, _destinationConfiguration.AdvancedConversionDetails.HTML2PDF);
            Util.CopyTo(this.advConversionDetails.MHT2PDF, _destinationConfiguration.AdvancedConversionDetails.MHT2PDF);
            Util.CopyTo(this.advConversionDetails.EXTERNALRESOURCELOADING, _destinationConfiguration.AdvancedConversionDetails.EXTERNALRESOURCELOADING);
            Util.CopyTo(this.advConversionDetails.PDF2PDFA, _destinationConfiguration.AdvancedConversionDetails.PDF2PDFA);
            Util.CopyTo(this.advConversionDetails.DOC2HTML, _destinationConfiguration.AdvancedConversionDetails.DOC2HTML);
            Util.CopyTo(this.advConversionDetails.DOC2PDF, _destinationConfiguration.AdvancedConversionDetails.DOC2PDF);
            Util.CopyTo(this.advConversionDetails.FLATTENXFA, _destinationConfiguration.AdvancedConversionDetails.FLATTENXFA);
            Util.CopyTo(this.advConversionDetails.ANY2PDF, _destinationConfiguration.AdvancedConversionDetails.ANY2PDF);
            Util.CopyTo(this.advConversionDetails.PDFCONCATENATION, _destinationConfiguration.AdvancedConversionDetails.PDFCONCATENATION);
            Util.CopyTo(this.advConversionDetails.SKIPCONVERSION, _destinationConfiguration.AdvancedConversionDetails.SKIPCONVERSION);
            // Persists the whole configuration once every section, including PDFCONCATENATION and
            // SKIPCONVERSION, has been copied.
            _config.SaveConfig();
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Closes without saving; edits that were not saved through Save_Click are dropped with the
        /// working objects.
        /// </summary>
        private void Close_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        /// <summary>
        /// Puts defaults back into the grid; the destination configuration is changed only if Save
        /// is clicked afterwards.
        /// </summary>
        private void Reset_Click(object sender, EventArgs e)
        {
             // Create new document objects with default values
            this.advConversionDetails.GENERAL = new GENERAL();
            this.advConversionDetails.EML2PDF = new EML2PDF();
            this.advConversionDetails.PDF2PDF = new PDF2PDF();
            this.advConversionDetails.TEXT2PDF = new TEXT2PDF();
            this.advConversionDetails.EXCEL2PDF = new EXCEL2PDF();
            this.advConversionDetails.HTML2PDF = new HTML2PDF();
            this.advConversionDetails.MHT2PDF = new MHT2PDF();
            this.advConversionDetails.EXTERNALRESOURCELOADING = new EXTERNALRESOURCELOADING();
            this.advConversionDetails.PDF2PDFA = new PDF2PDFA();
            this.advConversionDetails.DOC2HTML = new DOC2HTML();
            this.advConversionDetails.DOC2PDF = new DOC2PDF();
            this.advConversionDetails.FLATTENXFA = new FLATTENXFA();
            this.advConversionDetails.ANY2PDF = new ANY2PDF();
            this.advConversionDetails.SKIPCONVERSION = new SKIPCONVERSION();
            this.advConversionDetails.PDFCONCATENATION = new PDFCONCATENATION();

            // Create new setting object with defatul values
            this.kfxgrid = new KfxConveterGrid(this.advConversionDetails);
            // Showing a new object rebinds every row to the default values.
            this.propertyGridControl1.SelectedObject = this.kfxgrid;

            // Enable/disable the properties based on conditions defined in derived setting object.
            foreach (System.Reflection.PropertyInfo prop in typeof(KfxConveterGrid).GetProperties())
            {
                // Rows are first re-enabled because EnablePropertygridRow only ever disables, so a
                // row disabled under the old values would otherwise stay disabled.
                this.SetRowEnabled(prop.Name, true);
                this.EnablePropertygridRow(prop.Name);
            }
        }

        /// <summary>
        /// Used to disable rows in Property Grid control based on conditions
        /// defined in the derived Setting object.
        /// </summary>
        /// <param name="fieldName">String field name of row being enabled/disabled</param>
        private void EnablePropertygridRow(string fieldName)
        {
            // Looks up the property with the given name on the current kfxgrid; the caller passes
            // names taken from KfxConveterGrid's own properties.
            System.Reflection.PropertyInfo myproperty = this.kfxgrid.GetType().GetProperty(fieldName);
            // The first KFXParameter attribute supplies the name used to find the row; since rows
            // are keyed by property name, a row is found only when this Name equals the property
            // name.
            KFXParameterAttribute myParaAttribute = (KFXParameterAttribute)myproperty.GetCustomAttributes(typeof(KFXParameterAttribute), false)[0];
            bool enabled = true;
            // A property may carry several conditions; any one that fails disables the row, and a
            // later passing condition does not re-enable it.
            foreach (KFXConditionAttribute i in (KFXConditionAttribute[])myproperty.GetCustomAttributes(typeof(KFXConditionAttribute), false))
            {
                // condition set, so check for other referenced value
                System.Reflection.PropertyInfo parentproperty = this.kfxgrid.GetType().GetProperty(i.PropertyName);
                if (null != parentproperty)
                {
                    // get the value of the referenced property
                    object parentValue = parentproperty.GetGetMethod().Invoke(this.kfxgrid, null);
                    // A condition whose PropertyName names no property is skipped, and enabled
                    // keeps its previous value.
                    enabled = this.ValidateCondition(i, parentValue);
                }
                if (!enabled)
                {   // only disable, don't ever need to reenable
                    this.SetRowEnabled(myParaAttribute.Name, enabled);
                }
            }
        }

        /// <summary>
        /// Validate a properties condition using condition and parent property values
        /// </summary>
        /// <param name="condition">Condition defined on the property</param>
        /// <param name="oValue">Value of the referenced parent property</param>
        /// <returns>True if the property is to be enabled</returns>
        private bool ValidateCondition(KFXConditionAttribute condition, object oValue)
        {
            // Both sides are compared as integers through Convert.ToInt32, so bools become 1 or 0
            // and a null parent value counts as 0.
            bool enabled = true;
            switch (condition.Operator)
            {
                case KFXPropertyOperator.EQU:
                    // Example: with EQU and PropertyValue 1, a parent value of true gives 1 == 1
                    // and the row stays enabled, while false gives 0 != 1 and disables it.
                    if (Convert.ToInt32(condition.PropertyValue) != Convert.ToInt32(oValue))
                    {
                        enabled = false;
                    }

                    break;
                case KFXPropertyOperator.NEQ:
                    // NEQ is the reverse: with PropertyValue 1, a parent of true disables the row
                    // and false leaves it enabled. Any other operator leaves the row enabled.
                    if (Convert.ToInt32(condition.PropertyValue) == Convert.ToInt32(oValue))
                    {
                        enabled = false;
                    }

                    break;
            }

            return enabled;
        }

        /// <summary>
        /// Enable and disable properties row in control
        /// </summary>
        /// <param name="fieldName">String field name of row to be updated</param>
        /// <param name="enabled">Bool indicating if property is enabled or not</param>
        private void SetRowEnabled(string fieldName, bool enabled)
        {
            // The second argument makes the search include child rows, which is needed because
            // every editor row sits under a category row; a name with no matching row changes
            // nothing.
            EditorRow row = (EditorRow)this.propertyGridControl1.Rows.GetRowByFieldName(fieldName, true);
            if (null != row)
            {
                row.Enabled = enabled;
                // Focus is also blocked so that a disabled row cannot be reached with the
                // keyboard.
                row.OptionsRow.AllowFocus = enabled;
            }
        }

        /// <summary>
        /// Catches indication of parent property change and rechecks child rows for enabled state
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgys</param>
        private void riImageCombo_EditValueChanged(object sender, EventArgs e)
        {
            // Pushes the dropdown's new value into kfxgrid first; without this, the reflection
            // read in ReverseLookupCondition would still see the old value.
            this.propertyGridControl1.PostEditor();
            // The focused row is the one whose dropdown just changed, so its field name identifies
            // the parent property to look up.
            this.ReverseLookupCondition(this.propertyGridControl1.FocusedRow.Properties.FieldName);
        }

        /// <summary>
        /// For any property that is a 'parent' of a referencing property, update the referencing property behavior/values
        /// </summary>
        /// <param name="fieldName">string</param>
        private void ReverseLookupCondition(string fieldName)
        {
            // Unlike EnablePropertygridRow, this can enable as well as disable: each property with
            // a condition on fieldName is set to the result of that condition, and conditions on
            // other fields are not rechecked.
            foreach (System.Reflection.PropertyInfo myproperty in this.kfxgrid.GetType().GetProperties())
            {
                foreach (KFXConditionAttribute i in (KFXConditionAttribute[])myproperty.GetCustomAttributes(typeof(KFXConditionAttribute), false))
                {
                    // condition set, so check if it matches the one that was changed
                    if (i.PropertyName == fieldName)
                    {
                        // Reads the changed parent's current value, which PostEditor has already
                        // written into kfxgrid.
                        object propValue = this.kfxgrid.GetType().GetProperty(fieldName).GetGetMethod().Invoke(this.kfxgrid, null);
                        
                        // found a match, so get the condition value
                        bool enabled = this.ValidateCondition(i, propValue);

                        // call SetRowEnabled()
                        this.SetRowEnabled(myproperty.Name, enabled);
                    }
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Standard dispose: the component container is released only on an explicit dispose,
            // then the base form cleans up its controls.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-generated layout: creates the buttons, the grid and the tooltip controller,
        /// wires their events, and sets a default icon that the constructor may replace.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdvancedConversionDetails));
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.Close = new System.Windows.Forms.Button();
            this.Save = new System.Windows.Forms.Button();
            this.propertyGridControl1 = new DevExpress.XtraVerticalGrid.PropertyGridControl();
            this.Reset = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.propertyGridControl1)).BeginInit();
            this.SuspendLayout();
            // 
            // toolTipController1
            // 
            this.toolTipController1.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController1_GetActiveObjectInfo);
            // 
            // Close
            // 
            this.Close.Location = new System.Drawing.Point(514, 620);
            this.Close.Name = "Close";
            this.Close.Size = new System.Drawing.Size(75, 23);
            this.Close.TabIndex = 4;
            this.Close.Text = "Close";
            this.Close.UseVisualStyleBackColor = true;
            this.Close.Click += new System.EventHandler(this.Close_Click);
            // 
            // Save
            // 
            this.Save.Location = new System.Drawing.Point(433, 621);
            this.Save.Name = "Save";
            this.Save.Size = new System.Drawing.Size(75, 23);
            this.Save.TabIndex = 3;
            this.Save.Text = "Save";
            this.Save.UseVisualStyleBackColor = true;
            this.Save.Click += new System.EventHandler(this.Save_Click);
            // 
            // propertyGridControl1
            // 
            this.propertyGridControl1.Location = new System.Drawing.Point(13, 13);
            this.propertyGridControl1.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.propertyGridControl1.LookAndFeel.UseDefaultLookAndFeel = false;
            this.propertyGridControl1.Name = "propertyGridControl1";
            this.propertyGridControl1.Size = new System.Drawing.Size(577, 601);
            this.propertyGridControl1.TabIndex = 5;
            this.propertyGridControl1.ToolTipController = this.toolTipController1;
            // 
            // Reset
            // 
            this.Reset.Location = new System.Drawing.Point(352, 621);
            this.Reset.Name = "Reset";
            this.Reset.Size = new System.Drawing.Size(75, 23);
            this.Reset.TabIndex = 6;
            this.Reset.Text = "Reset";
            this.Reset.UseVisualStyleBackColor = true;
            this.Reset.Click += new System.EventHandler(this.Reset_Click);
            // 
            // AdvancedConversionDetails
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(604, 654);
            this.Controls.Add(this.Reset);
            this.Controls.Add(this.propertyGridControl1);
            this.Controls.Add(this.Close);
            this.Controls.Add(this.Save);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AdvancedConversionDetails";
            this.Text = "AdvancedConversionDetails";
            ((System.ComponentModel.ISupportInitialize)(this.propertyGridControl1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
