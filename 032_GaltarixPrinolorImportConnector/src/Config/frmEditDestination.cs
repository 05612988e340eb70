/*
 * Shows a Windows Forms dialog for editing one destination's settings, built from many
 * designer-created controls. The constructors first rebuild a static table of named paper sizes,
 * then create the controls. The public constructor then keeps the destination, the whole
 * configuration and the XML types, and localizes the form. If any connection uses this destination
 * as its default, the XML type selector is locked and an info button with a tooltip explains why.
 * Last, dragging is turned off on all six notification items in the navigation bar.
 */
using DevExpress.XtraNavBar;
using Galtarix.PRINOLOR.ImportConnector.Config.Properties;
using Galtarix.PRINOLOR.ImportConnector.Config.XmlMapping;
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Windows.Forms;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    public partial class frmEditDestination : Form
    {
        /// <summary>
        /// One logger per form type, taken from the shared logger factory rather than created per
        /// call.
        /// </summary>
        private Common.DORVOLINLog.Logger _logger = Common.DORVOLINLog.Logger.GetLoggerInstance(typeof(frmEditDestination));
        /// <summary>
        /// Set only by the public constructor; the protected constructor leaves it null, as it does
        /// the configuration and XML types below.
        /// </summary>
        private DestinationConfig _destinationConfig;
        /// <summary>
        /// Full configuration passed in by the caller; the constructor walks its Connections to
        /// decide whether the XML type may be changed.
        /// </summary>
        private ConfigInfo _configuration;
        private XmlTypes _xmlTypes;
        private IPHostEntry localHostEntry;
        /// <summary>
        /// File dialog filter text: the part before the bar is the label shown to the user, the
        /// part after it is the file pattern.
        /// </summary>
        private const string BROWSE_CSHARP_FILES_PATTERN = "C# Files | *.cs";

        private ChangeDetector _changeDetector = new ChangeDetector();

        /// <summary>
        /// Seven characters kept as one string: slash, asterisk, question mark, angle brackets, bar
        /// and double quote.
        /// </summary>
        private const string pathConstraints = "/*?<>|\"";

        /// <summary>
        /// Only the colon, kept apart from pathConstraints; a colon is valid after the drive letter
        /// of a Windows path but not inside a folder or file name.
        /// </summary>
        private const string subFolderConstraints = ":";

        /// <summary>
        /// Static, so every instance of the form shares one table, and each construction replaces
        /// it with a fresh one.
        /// </summary>
        private static Dictionary<string, Cordinates> ScalingSettings;

        private Hashtable _grpNotifText = new Hashtable();

        /// <summary>
        /// Starts as Undefined until a notification item is chosen.
        /// </summary>
        private eNotifEditState notifEditState = eNotifEditState.Undefined;
        private int smoothFlagValue = 0;
        private int renderFlagValue = 0;

        /// <summary>
        /// Six slots, all null at first, the same count as the six notification items in the
        /// navigation bar (three email, three folder).
        /// </summary>
        EABase[] notifSettings = new EABase[6];
        /// <summary>
        /// Empty until a schema folder is assigned.
        /// </summary>
        private string _schemaFilesFolder = String.Empty;

        private TextBox txtCurrent;
        private IContainer components;
        private Button btnSaveDest;
        private Button btnCancelDest;
        private TabPage tabImportSettings;
        private TabControl tabControl1;
        private TabPage tabAdditionalSettings;
        private GroupBox grpMessageImportMode;
        private CheckBox chkConvertTiff;
        private CheckBox chkConvertPDF;
        private Label lblConvertTo;
        private TabPage tabImportMappings;
        private GroupBox grpMappings;
        private TabControl tabControl2;
        private TabPage tabBatchFields;
        private FieldMappingListView lvBatchFieldMappings;
        private TabPage tabFolderFields;
        private TabPage tabDocumentFields;
        private FieldMappingListView lvDocFieldMappings;
        private FieldMappingListView lvFolderFieldMappings;
        private GroupBox grpErrorHandling;
        private Label lblImportExceptionPage;
        private CheckBox chkImportExceptionPage;
        private Label lblSend2QC;
        private CheckBox chkSend2QC;
        private GroupBox grpBatchSettings;
        private NumericUpDown numBatchSize;
        private Label lblBatchSize;
        private Label lblBatchTimeout;
        private Label lblBatchPriority;
        private Label lblBatchTimeoutUnit;
        private NumericUpDown numPriority;
        private NumericUpDown numBatchTimeout;
        private ComboBox cboImgFormat;
        private Label lblImageFormat;
        private Label lblFormType;
        private ComboBox cboFormType;
        private ComboBox cboFolderClass;
        private Label lblFolderClass;
        private ComboBox cboBatchClass;
        private Label lblBatchClass;
        private ComboBox cboDocClass;
        private Label lblDocClass;
        private GroupBox grpDestinationInfo;
        private Label lblDestinationDescription;
        private Label lblDestinationName;
        private TextBox txtDestinationDescription;
        private TextBox txtDestinationName;
        private CheckBox chkDocPerAttachment;
        private Label lblDocPerAttachment;
        private Label lblEmpyBatchOnError;
        private CheckBox chkEmptyBatchOnError;
        private GroupBox grpMessageContentOptions;
        private ComboBox cboImportContent;
        private Label lblImportContent;
        private Label lblIncludeOriginalContentEml;
        private CheckBox chkIncludeOriginalContentEml;
        private Label lblIncludeOriginalContent;
        private CheckBox chkIncludeOriginalContent;
        private ComboBox cboConversionMode;
        private Label lblConversionMode;
        private Button btnHelp;
        private ComboBox cboOriginalsOption;
        private Label lblOriginalsOption;
        private GroupBox grpAdvancedMessageSettings;
        private CheckBox chkKeepMessageUnconfirmed;
        private Label lblKeepMessageUnconfirmed;
        private CheckBox chkRender;
        private Label lblRender;
        private ComboBox cboxXmlType;
        private Label lblXmlType;
        private ContextMenuStrip contextMenuStripXslt;
        private ToolStripMenuItem toolStripMenuItemXsltRenderVisual;
        private ToolStripMenuItem toolStripMenuItemXsltRenderRegistered;
        private ContextMenuStrip contextMenuStripXsltMap;
        private ToolStripMenuItem toolStripMenuItemXsltMapVisual;
        private ToolStripMenuItem toolStripMenuItemXsltMapRegistered;
        private Button btnCreateFilesForDesigner;
        private TabPage tabEmailNotif;
        private ListBox lbMessageFields;
        private GroupBox grpEmail;
        private Label lblMsgText;
        private TextBox txtMsgText;
        private Label lblSubject;
        private TextBox txtSubject;
        private CheckBox chkSendEmail;
        private SplitContainer splitContainer1;
        /// <summary>
        /// Holds two groups, each with a success, partial and error item; the public constructor
        /// turns off dragging on all six.
        /// </summary>
        private NavbarControlEx navBarControl1;
        private NavBarGroup navBarGroup1;
        private NavBarItem navBarItemEmailSuccess;
        private NavBarItem navBarItemEmailPartial;
        private NavBarItem navBarItemEmailError;
        private NavBarGroup navBarGroup2;
        private NavBarItem navBarItemFolderSuccess;
        private NavBarItem navBarItemFolderParial;
        private NavBarItem navBarItemFolderError;
        private Label lblEmailFields;
        private Label lblEmailFieldsDescription;
        private Label lblFolderFieldsDescription;
        private Label lblFolderFields;
        private ListBox lbFolderFieldVars;
        private Label lblFolderLocation;
        private TextBox txtFolderLocation;
        private CheckBox chkSaveXml;
        private CheckBox chkSaveEml;
        private CheckBox chkSaveFile;
        private CheckBox chkSaveToFolder;
        private Label lblFormat;
        private ImageList imageList1;
        private Label lblRejectOnDocConvError;
        private CheckBox chkRejectOnDocConvError;
        private GroupBox grpDocConvError;
        private Button btnXsltRenderEdit;
        private Button btnXsltRenderPreview;
        private RadioButton rbXmlMappingSimple;
        private RadioButton rbXmlMappingNone;
        private GroupBox grpXmlMapping;
        private RadioButton rbXmlMappingGeneric;
        private Label lblSubFolderFilePrefix;
        private TextBox txtSubFolderFilePrefix;
        private GroupBox grpSaveToFolder;
        private Label lblOriginator;
        private TextBox txtOriginator;
        private ToolTip toolTipDestination;
        private Button btnTestArchiveFolder;
        private ComboBox cboConnections;
        private Button btnVrsSettings;
        private ComboBox cboVrs;
        private Label lblVrs;
        private Button pbXmlTypeInfo;
        private TextBox lblFolderHint;
        private Button btnBrowse;
        private Label lblIncludeMessageHeader;
        private ComboBox cboScaleToMin;
        private Label lblScaleTo;
        private RadioButton rbXmlMappingXmlAutoImport;
        private TextBox txtRecipientAddress;
        private CheckBox checkRecipientEnabled;
        private ComboBox cmbHandleMisMatchFields;
        private Label lblHandleMessageOnMissingField;
        private Label lblImageQuality;
        private NumericUpDown numImageQuality;
        private GroupBox grpScripts;
        private Button btnBrowseDocumentScript;
        private Button btnBrowseBatchNamingScript;
        private Label lblDocumentScriptPath;
        private TextBox txtDocumentScriptPath;
        private Label lblBatchNamingScriptPath;
        private TextBox txtBatchNamingScriptPath;
        private Label lblOriginalQuality;
        private CheckBox chkVrsPdfFiles;
        private Label lblVrsPdfFiles;
        private Label lblIncludeOriginalContentMSG;
        private CheckBox chkIncludeOriginalContentMSG;
        private GroupBox grpEDISettings;
        private Label lblEnableEdiToXml;
        private CheckBox chkEdiToXMl;
        private Button btnReRouteScript;
        private TextBox txtReRouteScriptPath;
        private Label lblReRouteScriptPath;
        private CheckBox chkDisableForcingUniqueName;
        private ComboBox cmbHandleReceptionError;
        private Label lblHandleMessagesWithReceptionError1;
        private TabPage tabAdvancedConvAndImport;
        private GroupBox grpImportOpt;
        private TextBox txtBx_SkipImporting_FileType;
        private Label lblSkipImporting_FileType;
        private GroupBox grpDocConvOpt;
        private TextBox txtBx_SkipConverting_FileType;
        private Label lblSkipConverting_FileType;
        private GroupBox grpJPGQuality_PDFtoTiffConv;
        private GroupBox grpBx_SmoothFlags;
        private Label lbl_PDPageDrawSmoothLineImage;
        private CheckBox chk_SF_PDPageDrawSmoothLineText;
        private CheckBox chk_SF_PDPageDrawSmoothLineArt;
        private CheckBox chk_SF_PDPageDrawSmoothImage;
        private Label lbl_PDPageDrawSmoothLineArt;
        private Label lbl_PDPageDrawSmoothLineText;
        private CheckBox checkBox4;
        private CheckBox checkBox2;
        private GroupBox grpBx_RenderFlags;
        private CheckBox chk_RF_PDPageNoDither;
        private Label lbl_PDPageNoDither;
        private CheckBox checkBox1;
        private GroupBox grpPDFSettings;
        private CheckBox chkConvertXFAFormUsingALC;
        private Label lblConvertXFAFormUsingALC;
        private CheckBox chkPortfolioPDFExtraction;
        private Label lblEnablePortfolioPDF;
        private CheckBox chkAttachOriginalEMLMessage;
        private Label lblConcatenatePDF;
        private ComboBox cboConcatenatePDF;
        private ComboBox cboBodyWithMessageHeader;
        private Label lblAllowImporting_FileType;
        private TextBox txtBx_AllowImporting_FileType;
        private CheckBox chkNormalizePDF;
        private Label lblNormalizePDF;
        private GroupBox grpOutputPdf;
        private Label lblPDFANorm;
        private Label lblAttachSourceFile;
        private ComboBox cboSelectPDFNormOption;
        private CheckBox chkAttachSourceFile;
        private Button btnRemoveMappings;
        private TextBox txtBccRecipientAddress;
        private TextBox txtCcRecipientAddress;
        private Label lblBcc;
        private Label lblCc;
        private Label lblTo;
        private GroupBox grpKfxConverter;
        private Button btnKfxSettings;
        private Label lblKFXConverter;
        private CheckBox chkAdvancedConversionDetails;
        private Label lblExtractNestedEmlMsg;
        private Label lblViewMessageTimeout;
        private Label lblViewMessageTimeoutUnit;
        private NumericUpDown numViewMessageTimeout;
        private CheckBox chkIncludeAttachments;
        private CheckBox chkVrsDeprecatedHandling;
        private ComboBox cboExtractNestedEmlMsg;
        private Label lblScaleToMin;
        private ComboBox cboScaleTo;
        private Label lblScaleToMax;
        private CheckBox chkScaleKeepAspRatio;
        private CheckBox chkScaleAutoOrientation;

        #region Constructors

        /// <summary>
        /// Only derived types can call this, because it is protected. It builds the scale table and
        /// the controls but sets none of the configuration fields, so code that reads them sees
        /// null.
        /// </summary>
        protected frmEditDestination()
        {
            // The table is filled before the controls are built, so anything that reads it during
            // InitializeComponent finds all entries present.
            InitilizeScaleSettings();
            InitializeComponent();
        }

        /// <summary>
        /// Maps paper size names to their dimensions in inches, x being the short side and y the
        /// long side, 22 entries in all. Because the field is static and Add throws on a duplicate
        /// key, the method starts from a new dictionary each time instead of adding to the old one.
        /// </summary>
        private static void InitilizeScaleSettings()
        {
            // A fresh dictionary is what lets a second form be constructed without Add failing on
            // keys already present.
            ScalingSettings = new Dictionary<string, Cordinates>();
            // Zero width and height mark scaling as turned off rather than a real page size.
            ScalingSettings.Add("DISABLED", new Cordinates() { x = 0, y = 0 });
            // US sizes are given directly in inches, e.g. ledger is 11 by 17.
            ScalingSettings.Add("LEDGER", new Cordinates() { x = 11, y = 17 });
            ScalingSettings.Add("LEGAL", new Cordinates() { x = 8.5, y = 14 });
            ScalingSettings.Add("LETTER", new Cordinates() { x = 8.5, y = 11 });
            ScalingSettings.Add("EXECUTIVE", new Cordinates() { x = 7.25, y = 10.5 });
            ScalingSettings.Add("HALF_LETTER", new Cordinates() { x = 5.5, y = 8.5 });
            // ISO and envelope sizes are defined in millimetres and divided by 25.4 mm per inch,
            // e.g. A4 gives 210 / 25.4 ≈ 8.27 by 297 / 25.4 ≈ 11.69 inches.
            ScalingSettings.Add("A3", new Cordinates() { x = 297.0 / 25.4, y = 420.0 / 25.4 });
            ScalingSettings.Add("A4", new Cordinates() { x = 210.0 / 25.4, y = 297.0 / 25.4 });
            ScalingSettings.Add("A5", new Cordinates() { x = 148.0 / 25.4, y = 210.0 / 25.4 });
            ScalingSettings.Add("A6", new Cordinates() { x = 105.0 / 25.4, y = 148.0 / 25.4 });
            ScalingSettings.Add("B3", new Cordinates() { x = 353.0 / 25.4, y = 500.0 / 25.4 });
            ScalingSettings.Add("B4", new Cordinates() { x = 250.0 / 25.4, y = 353.0 / 25.4 });
            ScalingSettings.Add("B5", new Cordinates() { x = 176.0 / 25.4, y = 250.0 / 25.4 });
            ScalingSettings.Add("B6", new Cordinates() { x = 125.0 / 25.4, y = 176.0 / 25.4 });
            // The JIS B series is slightly larger than ISO B: JIS B4 is 257 by 364 mm against 250
            // by 353 mm for ISO B4.
            ScalingSettings.Add("JIS_B3", new Cordinates() { x = 364.0 / 25.4, y = 515.0 / 25.4 });
            ScalingSettings.Add("JIS_B4", new Cordinates() { x = 257.0 / 25.4, y = 364.0 / 25.4 });
            ScalingSettings.Add("JIS_B5", new Cordinates() { x = 182.0 / 25.4, y = 257.0 / 25.4 });
            ScalingSettings.Add("JIS_B6", new Cordinates() { x = 128.0 / 25.4, y = 182.0 / 25.4 });
            ScalingSettings.Add("C3", new Cordinates() { x = 324.0 / 25.4, y = 458.0 / 25.4 });
            ScalingSettings.Add("C4", new Cordinates() { x = 229.0 / 25.4, y = 324.0 / 25.4 });
            ScalingSettings.Add("C5", new Cordinates() { x = 162.0 / 25.4, y = 229.0 / 25.4 });
            ScalingSettings.Add("C6", new Cordinates() { x = 114.0 / 25.4, y = 162.0 / 25.4 });
        }

        /// <summary>
        /// Builds the form for one destination. The order matters: controls must exist before
        /// localization, the XML type lock and the nav bar changes touch them. Fields are assigned
        /// before LocalizeForm runs, so that method can already read them.
        /// </summary>
        public frmEditDestination(DestinationConfig destination, ConfigInfo configuration, XmlTypes xmlTypes)
        {
            InitilizeScaleSettings();
            InitializeComponent();
            // The form icon is replaced only when the PRINOLOR brand is not the active one. Under PRINOLOR
            // the icon set by the designer stays.
            if (!Brand.BrandProviderRegistry.IsPRINOLOR)
            {
                // Replaces the designer-set icon with the one from the resources.
                Icon = Properties.Resources.Icon;
            }
            _destinationConfig = destination;
            _configuration = configuration;
            _xmlTypes = xmlTypes;
            LocalizeForm();

            // Checks every connection for one whose default destination has this destination's Id.
            foreach (ConnectionConfig connection in configuration.Connections)
            {
                if (connection.DefaultDestination.DestinationId == destination.Id)
                {
                    // A destination that is the default for a connection cannot have its XML type
                    // changed here.
                    cboxXmlType.Enabled = false;

                    // The info button stays hidden unless the lock applies; its tooltip gives the
                    // reason.
                    pbXmlTypeInfo.Visible = true;
                    toolTipDestination.SetToolTip(pbXmlTypeInfo, Resources.MessageXmlTypeDisabledDefaultDestination);
                    // One matching connection is enough to lock the selector, so the scan stops at
                    // the first.
                    break;
                }
            }

            // Chained assignment: each item's CanDrag is set from the assignment to its right, so
            // all three end up false.
            navBarItemEmailSuccess.CanDrag = navBarItemEmailPartial.CanDrag = navBarItemEmailError.CanDrag = false;
            navBarItemFolderSuccess.CanDrag = navBarItemFolderParial.CanDrag = navBarItemFolderError.CanDrag = false;
        }
        #endregion
    }
}
