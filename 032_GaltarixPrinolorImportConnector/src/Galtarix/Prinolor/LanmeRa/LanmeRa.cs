namespace Galtarix.Prinolor.LanmeRa {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Xml.Schema;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("Advanced", Namespace="", IsNullable=false)]
    public class AdvConversionDetails {
        
        private GENERAL gENERALField;

        private EML2PDF eML2PDFField;

        private PDF2PDF pDF2PDFField;

        private TEXT2PDF tEXT2PDFField;

        private EXCEL2PDF eXCEL2PDFField;

        private HTML2PDF hTML2PDFField;

        private MHT2PDF mHT2PDFField;

        private EXTERNALRESOURCELOADING eXTERNALRESOURCELOADINGField;

        private PDF2PDFA pDF2PDFAField;

        private DOC2HTML dOC2HTMLField;

        private DOC2PDF dOC2PDFField;

        private FLATTENXFA fLATTENXFAField;

        private ANY2PDF aNY2PDFField;

        private SKIPCONVERSION sKIPCONVERSIONField;

        private PDFCONCATENATION pDFCONCATENATIONField;
        
        public GENERAL GENERAL {
            get {
                return this.gENERALField;
            }
            set {
                this.gENERALField = value;
            }
        }
        
        public EML2PDF EML2PDF {
            get {
                return this.eML2PDFField;
            }
            set {
                this.eML2PDFField = value;
            }
        }
        
        public PDF2PDF PDF2PDF {
            get {
                return this.pDF2PDFField;
            }
            set {
                this.pDF2PDFField = value;
            }
        }
        
        public TEXT2PDF TEXT2PDF {
            get {
                return this.tEXT2PDFField;
            }
            set {
                this.tEXT2PDFField = value;
            }
        }
        
        public EXCEL2PDF EXCEL2PDF {
            get {
                return this.eXCEL2PDFField;
            }
            set {
                this.eXCEL2PDFField = value;
            }
        }
        
        public HTML2PDF HTML2PDF {
            get {
                return this.hTML2PDFField;
            }
            set {
                this.hTML2PDFField = value;
            }
        }
        
        public MHT2PDF MHT2PDF {
            get {
                return this.mHT2PDFField;
            }
            set {
                this.mHT2PDFField = value;
            }
        }
        
        public EXTERNALRESOURCELOADING EXTERNALRESOURCELOADING {
            get {
                return this.eXTERNALRESOURCELOADINGField;
            }
            set {
                this.eXTERNALRESOURCELOADINGField = value;
            }
        }
        
        public PDF2PDFA PDF2PDFA {
            get {
                return this.pDF2PDFAField;
            }
            set {
                this.pDF2PDFAField = value;
            }
        }
        
        public DOC2HTML DOC2HTML {
            get {
                return this.dOC2HTMLField;
            }
            set {
                this.dOC2HTMLField = value;
            }
        }
        
        public DOC2PDF DOC2PDF {
            get {
                return this.dOC2PDFField;
            }
            set {
                this.dOC2PDFField = value;
            }
        }
        
        public FLATTENXFA FLATTENXFA {
            get {
                return this.fLATTENXFAField;
            }
            set {
                this.fLATTENXFAField = value;
            }
        }
        
        public ANY2PDF ANY2PDF {
            get {
                return this.aNY2PDFField;
            }
            set {
                this.aNY2PDFField = value;
            }
        }
        
        public SKIPCONVERSION SKIPCONVERSION {
            get {
                return this.sKIPCONVERSIONField;
            }
            set {
                this.sKIPCONVERSIONField = value;
            }
        }

        public PDFCONCATENATION PDFCONCATENATION {
            get {
                return this.pDFCONCATENATIONField;
            }
            set {
                this.pDFCONCATENATIONField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GENERAL {
        
        private string originalDocumentFolderField;
        
        private bool enablePageHeaderField;
        
        private string encodingTypeField;

        private bool enableAttachmentListField;

        private bool debugLogField;

        private bool removeBlankPagesField;
        
        public GENERAL() {
            this.originalDocumentFolderField = "";
            this.enablePageHeaderField = true;
            this.encodingTypeField = "UTF-8";
            this.enableAttachmentListField = true;
            this.debugLogField = false;
            this.removeBlankPagesField = false;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string OriginalDocumentFolder {
            get {
                return this.originalDocumentFolderField;
            }
            set {
                this.originalDocumentFolderField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool EnablePageHeader {
            get {
                return this.enablePageHeaderField;
            }
            set {
                this.enablePageHeaderField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        [System.ComponentModel.DefaultValueAttribute("UTF-8")]
        public string EncodingType {
            get {
                return this.encodingTypeField;
            }
            set {
                this.encodingTypeField = value;
            }
        }

        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool EnableAttachmentList {
            get {
                return this.enableAttachmentListField;
            }
            set {
                this.enableAttachmentListField = value;
            }
        }

        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool DebugLog {
            get {
                return this.debugLogField;
            }
            set {
                this.debugLogField = value;
            }
        }

        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool RemoveBlankPages {
            get {
                return this.removeBlankPagesField;
            }
            set {
                this.removeBlankPagesField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PDFCONCATENATION {
        
        private bool enableBookmarksField;
        
        private bool enablePageNumberField;
        
        public PDFCONCATENATION() {
            this.enableBookmarksField = false;
            this.enablePageNumberField = false;
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool EnableBookmarks {
            get {
                return this.enableBookmarksField;
            }
            set {
                this.enableBookmarksField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool EnablePageNumber {
            get {
                return this.enablePageNumberField;
            }
            set {
                this.enablePageNumberField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SKIPCONVERSION {
        
        private bool inputPDFisaValidPDFAField;
        
        private bool inputPDFhasAttachmentsField;
        
        private bool inputPDFisSignedField;
        
        private bool inputPDFhasUnknownFontsField;
        
        public SKIPCONVERSION() {
            this.inputPDFisaValidPDFAField = false;
            this.inputPDFhasAttachmentsField = false;
            this.inputPDFisSignedField = false;
            this.inputPDFhasUnknownFontsField = false;
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool InputPDFisaValidPDFA {
            get {
                return this.inputPDFisaValidPDFAField;
            }
            set {
                this.inputPDFisaValidPDFAField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool InputPDFhasAttachments {
            get {
                return this.inputPDFhasAttachmentsField;
            }
            set {
                this.inputPDFhasAttachmentsField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool InputPDFisSigned {
            get {
                return this.inputPDFisSignedField;
            }
            set {
                this.inputPDFisSignedField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool InputPDFhasUnknownFonts {
            get {
                return this.inputPDFhasUnknownFontsField;
            }
            set {
                this.inputPDFhasUnknownFontsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ANY2PDF {
        
        private bool fallBackToPDFField;
        
        public ANY2PDF() {
            this.fallBackToPDFField = false;
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool FallBackToPDF {
            get {
                return this.fallBackToPDFField;
            }
            set {
                this.fallBackToPDFField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class FLATTENXFA {
        
        private bool tryFlatteningXFAWithoutALCField;
        
        private bool removePDFSecurityField;
        
        private bool retainPDFFormStateField;
        
        public FLATTENXFA() {
            this.tryFlatteningXFAWithoutALCField = false;
            this.removePDFSecurityField = false;
            this.retainPDFFormStateField = false;
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool TryFlatteningXFAWithoutALC {
            get {
                return this.tryFlatteningXFAWithoutALCField;
            }
            set {
                this.tryFlatteningXFAWithoutALCField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool RemovePDFSecurity {
            get {
                return this.removePDFSecurityField;
            }
            set {
                this.removePDFSecurityField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool RetainPDFFormState {
            get {
                return this.retainPDFFormStateField;
            }
            set {
                this.retainPDFFormStateField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DOC2PDF {
        
        private bool acceptAllRevisionsField;
        
        private bool removeCommentsField;
        
        private bool extractHiddenTextField;
        
        private bool makeHiddenTextBoldField;
        
        private bool italicizeHiddenTextField;
        
        private bool underlineHiddenTextField;
        
        public DOC2PDF() {
            this.acceptAllRevisionsField = false;
            this.removeCommentsField = false;
            this.extractHiddenTextField = false;
            this.makeHiddenTextBoldField = false;
            this.italicizeHiddenTextField = false;
            this.underlineHiddenTextField = false;
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool AcceptAllRevisions {
            get {
                return this.acceptAllRevisionsField;
            }
            set {
                this.acceptAllRevisionsField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool RemoveComments {
            get {
                return this.removeCommentsField;
            }
            set {
                this.removeCommentsField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool ExtractHiddenText {
            get {
                return this.extractHiddenTextField;
            }
            set {
                this.extractHiddenTextField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool MakeHiddenTextBold {
            get {
                return this.makeHiddenTextBoldField;
            }
            set {
                this.makeHiddenTextBoldField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool ItalicizeHiddenText {
            get {
                return this.italicizeHiddenTextField;
            }
            set {
                this.italicizeHiddenTextField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool UnderlineHiddenText {
            get {
                return this.underlineHiddenTextField;
            }
            set {
                this.underlineHiddenTextField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DOC2HTML {
        
        private bool embedFontsField;

        private bool embedImagesField;

        private bool originalImageUrlsField;
        
        public DOC2HTML() {
            this.embedFontsField = false;
            this.embedImagesField = false;
            this.originalImageUrlsField = false;
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool EmbedFonts {
            get {
                return this.embedFontsField;
            }
            set {
                this.embedFontsField = value;
            }
        }

        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool EmbedImages {
            get {
                return this.embedImagesField;
            }
            set {
                this.embedImagesField = value;
            }
        }

        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool OriginalImageUrls {
            get {
                return this.originalImageUrlsField;
            }
            set {
                this.originalImageUrlsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PDF2PDFA {
        
        private int allowedErrorsField;
        
        private bool allowDowngradeField;
        
        public PDF2PDFA() {
            this.allowedErrorsField = 128;
            this.allowDowngradeField = true;
        }
        
        [System.ComponentModel.DefaultValueAttribute(128)]
        public int AllowedErrors {
            get {
                return this.allowedErrorsField;
            }
            set {
                this.allowedErrorsField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool AllowDowngrade {
            get {
                return this.allowDowngradeField;
            }
            set {
                this.allowDowngradeField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class EXTERNALRESOURCELOADING {
        
        private bool loadExternalResourcesField;
        
        public EXTERNALRESOURCELOADING() {
            this.loadExternalResourcesField = true;
        }
        
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool LoadExternalResources {
            get {
                return this.loadExternalResourcesField;
            }
            set {
                this.loadExternalResourcesField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class MHT2PDF {
        
        private bool enableMarginField;
        
        private decimal leftMarginField;
        
        private decimal rightMarginField;
        
        private decimal topMarginField;
        
        private decimal bottomMarginField;
        
        private bool removeRedundantObjectsField;
        
        private bool fitTablesToWindowField;
        
        public MHT2PDF() {
            this.enableMarginField = false;
            this.leftMarginField = new decimal(3175, 0, 0, false, 3);
            this.rightMarginField = new decimal(3175, 0, 0, false, 3);
            this.topMarginField = new decimal(254, 0, 0, false, 2);
            this.bottomMarginField = new decimal(254, 0, 0, false, 2);
            this.removeRedundantObjectsField = false;
            this.fitTablesToWindowField = false;
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool EnableMargin {
            get {
                return this.enableMarginField;
            }
            set {
                this.enableMarginField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(typeof(decimal), "3.175")]
        public decimal LeftMargin {
            get {
                return this.leftMarginField;
            }
            set {
                this.leftMarginField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(typeof(decimal), "3.175")]
        public decimal RightMargin {
            get {
                return this.rightMarginField;
            }
            set {
                this.rightMarginField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(typeof(decimal), "2.54")]
        public decimal TopMargin {
            get {
                return this.topMarginField;
            }
            set {
                this.topMarginField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(typeof(decimal), "2.54")]
        public decimal BottomMargin {
            get {
                return this.bottomMarginField;
            }
            set {
                this.bottomMarginField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool RemoveRedundantObjects {
            get {
                return this.removeRedundantObjectsField;
            }
            set {
                this.removeRedundantObjectsField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool FitTablesToWindow {
            get {
                return this.fitTablesToWindowField;
            }
            set {
                this.fitTablesToWindowField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class HTML2PDF {
        
        private bool enableMarginField;
        
        private decimal leftMarginField;
        
        private decimal rightMarginField;
        
        private decimal topMarginField;
        
        private decimal bottomMarginField;
        
        private int resizeLargeImagesField;
        
        private int resizeScaleFactorPercentField;
        
        private bool fixedColumnWidthsField;
        
        private bool fitTableWidthToPageField;
        
        private bool removeRedundantObjectsField;
        
        private bool fitTablesToWindowField;
        
        private bool enableTableLayoutField;

        private int pageSizeField;

        private int pageOrientationField;

        private bool processHTMLTableField;
        
        public HTML2PDF() {
            this.enableMarginField = false;
            this.leftMarginField = new decimal(3528, 0, 0, false, 4);
            this.rightMarginField = new decimal(3528, 0, 0, false, 4);
            this.topMarginField = new decimal(254, 0, 0, false, 2);
            this.bottomMarginField = new decimal(254, 0, 0, false, 2);
            this.resizeLargeImagesField = 0;
            this.resizeScaleFactorPercentField = 100;
            this.fixedColumnWidthsField = false;
            this.fitTableWidthToPageField = true;
            this.removeRedundantObjectsField = false;
            this.fitTablesToWindowField = false;
            this.enableTableLayoutField = true;
            this.pageSizeField = 0;
            this.pageOrientationField = 0;
            this.processHTMLTableField = false;
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool EnableMargin {
            get {
                return this.enableMarginField;
            }
            set {
                this.enableMarginField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(typeof(decimal), "0.3528")]
        public decimal LeftMargin {
            get {
                return this.leftMarginField;
            }
            set {
                this.leftMarginField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(typeof(decimal), "0.3528")]
        public decimal RightMargin {
            get {
                return this.rightMarginField;
            }
            set {
                this.rightMarginField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(typeof(decimal), "2.54")]
        public decimal TopMargin {
            get {
                return this.topMarginField;
            }
            set {
                this.topMarginField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(typeof(decimal), "2.54")]
        public decimal BottomMargin {
            get {
                return this.bottomMarginField;
            }
            set {
                this.bottomMarginField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(0)]
        public int ResizeLargeImages {
            get {
                return this.resizeLargeImagesField;
            }
            set {
                this.resizeLargeImagesField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(100)]
        public int ResizeScaleFactorPercent {
            get {
                return this.resizeScaleFactorPercentField;
            }
            set {
                this.resizeScaleFactorPercentField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool FixedColumnWidths {
            get {
                return this.fixedColumnWidthsField;
            }
            set {
                this.fixedColumnWidthsField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool FitTableWidthToPage {
            get {
                return this.fitTableWidthToPageField;
            }
            set {
                this.fitTableWidthToPageField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool RemoveRedundantObjects {
            get {
                return this.removeRedundantObjectsField;
            }
            set {
                this.removeRedundantObjectsField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool FitTablesToWindow {
            get {
                return this.fitTablesToWindowField;
            }
            set {
                this.fitTablesToWindowField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool EnableTableLayout {
            get {
                return this.enableTableLayoutField;
            }
            set {
                this.enableTableLayoutField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(0)]
        public int PageSize {
            get {
                return this.pageSizeField;
            }
            set {
                this.pageSizeField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(0)]
        public int PageOrientation {
            get {
                return this.pageOrientationField;
            }
            set {
                this.pageOrientationField = value;
            }
        }
        
       [System.ComponentModel.DefaultValueAttribute(false)]
       public bool ProcessHTMLTable {
          get {
             return this.processHTMLTableField;
          }
          set {
             this.processHTMLTableField = value;
          }
       }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class EXCEL2PDF {
        
        private bool fitAllColumnsToOnePageField;
        
        private int paperOrientationField;
        
        private string paperSizeField;
        
        private string convertSheetsField;
        
        private bool enableMarginField;
        
        private decimal leftMarginField;
        
        private decimal rightMarginField;
        
        private decimal topMarginField;
        
        private decimal bottomMarginField;
        
        private string printAreaField;
        
        private bool enableAutoFitColumnsField;

        private bool includeSheetNameField;
        
        public EXCEL2PDF() {
            this.fitAllColumnsToOnePageField = true;
            this.paperOrientationField = -1;
            this.paperSizeField = "Default";
            this.convertSheetsField = "All";
            this.enableMarginField = false;
            this.leftMarginField = decimal.One;
            this.rightMarginField = decimal.One;
            this.topMarginField = decimal.One;
            this.bottomMarginField = decimal.One;
            this.printAreaField = "Inherit";
            this.enableAutoFitColumnsField = false;
            this.includeSheetNameField = false;
        }
        
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool FitAllColumnsToOnePage {
            get {
                return this.fitAllColumnsToOnePageField;
            }
            set {
                this.fitAllColumnsToOnePageField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(-1)]
        public int PaperOrientation {
            get {
                return this.paperOrientationField;
            }
            set {
                this.paperOrientationField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute("Default")]
        public string PaperSize {
            get {
                return this.paperSizeField;
            }
            set {
                this.paperSizeField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute("All")]
        public string ConvertSheets {
            get {
                return this.convertSheetsField;
            }
            set {
                this.convertSheetsField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool EnableMargin {
            get {
                return this.enableMarginField;
            }
            set {
                this.enableMarginField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(typeof(decimal), "1")]
        public decimal LeftMargin {
            get {
                return this.leftMarginField;
            }
            set {
                this.leftMarginField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(typeof(decimal), "1")]
        public decimal RightMargin {
            get {
                return this.rightMarginField;
            }
            set {
                this.rightMarginField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(typeof(decimal), "1")]
        public decimal TopMargin {
            get {
                return this.topMarginField;
            }
            set {
                this.topMarginField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(typeof(decimal), "1")]
        public decimal BottomMargin {
            get {
                return this.bottomMarginField;
            }
            set {
                this.bottomMarginField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute("Inherit")]
        public string PrintArea {
            get {
                return this.printAreaField;
            }
            set {
                this.printAreaField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool EnableAutoFitColumns {
            get {
                return this.enableAutoFitColumnsField;
            }
            set {
                this.enableAutoFitColumnsField = value;
            }
        }

        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool IncludeSheetName {
            get {
                return this.includeSheetNameField;
            }
            set {
                this.includeSheetNameField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TEXT2PDF {
        
        private string fontTypeField;
        
        private bool enableLegacyConversionField;
        
        private int fontSizeField;
        
        private decimal lineSpacingField;
        
        private int pagesizeField;
        
        private decimal leftMarginField;
        
        private decimal rightMarginField;
        
        private decimal bottomMarginField;
        
        private decimal topMarginField;
        
        public TEXT2PDF() {
            this.fontTypeField = "Microsoft JhengHei";
            this.enableLegacyConversionField = false;
            this.fontSizeField = 9;
            this.lineSpacingField = new decimal(80, 0, 0, false, 1);
            this.pagesizeField = 4;
            this.leftMarginField = new decimal(32, 0, 0, false, 1);
            this.rightMarginField = new decimal(30, 0, 0, false, 1);
            this.bottomMarginField = new decimal(25, 0, 0, false, 1);
            this.topMarginField = new decimal(25, 0, 0, false, 1);
        }
        
        [System.ComponentModel.DefaultValueAttribute("Microsoft JhengHei")]
        public string FontType {
            get {
                return this.fontTypeField;
            }
            set {
                this.fontTypeField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool EnableLegacyConversion {
            get {
                return this.enableLegacyConversionField;
            }
            set {
                this.enableLegacyConversionField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(9)]
        public int FontSize {
            get {
                return this.fontSizeField;
            }
            set {
                this.fontSizeField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(typeof(decimal), "8.0")]
        public decimal LineSpacing {
            get {
                return this.lineSpacingField;
            }
            set {
                this.lineSpacingField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(4)]
        public int Pagesize {
            get {
                return this.pagesizeField;
            }
            set {
                this.pagesizeField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(typeof(decimal), "3.2")]
        public decimal LeftMargin {
            get {
                return this.leftMarginField;
            }
            set {
                this.leftMarginField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(typeof(decimal), "3.0")]
        public decimal RightMargin {
            get {
                return this.rightMarginField;
            }
            set {
                this.rightMarginField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(typeof(decimal), "2.5")]
        public decimal BottomMargin {
            get {
                return this.bottomMarginField;
            }
            set {
                this.bottomMarginField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(typeof(decimal), "2.5")]
        public decimal TopMargin {
            get {
                return this.topMarginField;
            }
            set {
                this.topMarginField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PDF2PDF {
        
        private int aLCWebServiceTimeoutField;
        
        public PDF2PDF() {
            this.aLCWebServiceTimeoutField = 1200;
        }
        
        [System.ComponentModel.DefaultValueAttribute(1200)]
        public int ALCWebServiceTimeout {
            get {
                return this.aLCWebServiceTimeoutField;
            }
            set {
                this.aLCWebServiceTimeoutField = value;
            }
        }
    }
}
