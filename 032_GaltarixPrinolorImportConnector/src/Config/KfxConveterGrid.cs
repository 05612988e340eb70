/*
 * Keeps every advanced document-conversion setting as a flat set of attributed properties and
 * converts it to and from an AdvConversionDetails object split into per-conversion sections.
 * ConvertToXSDObject builds a new AdvConversionDetails, creates one new object for each of its
 * fifteen sections and copies the matching properties into it. The constructor that takes an
 * AdvConversionDetails runs the other way: it first replaces any null section in the argument with
 * a new instance, then copies each section's values back into the properties. The private fields
 * are the only state, and each property is a plain get and set over one field with no checks.
 * Category and Description are the standard component-model attributes that a property browser
 * uses for grouping and help text, while KFXParameter and KFXCondition attach a parameter name, a
 * Default and, for three settings, a dependency on another property.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows.Forms;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    /// <summary>
    /// Each setting lives in four places that must stay in step: the private field with its
    /// starting value, the attributed property, one assignment in ConvertToXSDObject and one in the
    /// details constructor. Nothing in the class enumerates properties or uses reflection, because
    /// the mapping is written out line by line. A setting added to only some of these places is
    /// therefore either never written to the details object or never read back. Several sections
    /// share parameter names, so their properties carry prefixes such as EmlToPdf, TextToPdf,
    /// ExcelToPdf, HtmlToPdf and MhtToPdf, while the KFXParameter names stay unprefixed.
    /// </summary>
    public class KfxConveterGrid
    {

        #region Private members
        /// <summary>
        /// These fields feed the GENERAL section. Field initializers are the values an instance
        /// built with the parameterless constructor carries. The Default values in the KFXParameter
        /// attributes further down are separate literals that no code in this class reads, so
        /// editing one never changes the other.
        /// </summary>
        private string originalDocumentFolder = "";
        private bool enablePageHeader = true;
        private string encodingType = "UTF-8";
        private bool enableAttachmentList = true;
        /// <summary>
        /// This value is copied to GENERAL.DebugLog. The initializer is only what a new instance
        /// reports before anything is loaded into it.
        /// </summary>
        private bool debugLog = true;
        private bool removeBlankPages = true;

        /// <summary>
        /// These fields feed the EML2PDF section. Several of their names reappear in the HTML2PDF
        /// and MHT2PDF groups below, where partner fields are read and written independently of
        /// these.
        /// </summary>
        private bool enableMargin = false;
        /// <summary>
        /// The cast turns a double literal into decimal. Conversion from double to decimal keeps up
        /// to fifteen significant digits, so 3.175 arrives as exactly 3.175, and 2.54 and 1.3 below
        /// arrive unchanged as well.
        /// </summary>
        private decimal leftMargin = (decimal)3.175;
        private decimal rightMargin = (decimal)3.175;
        private decimal topMargin = (decimal)2.54;
        private decimal bottomMargin = (decimal)2.54;
        private decimal pgNmDistFromHeader = (decimal)1.3;
        /// <summary>
        /// This value is passed through unchanged as EML2PDF.ResizeLargeImages. The HTML2PDF
        /// section has its own htmlToPdfResizeLargeImages, which starts at 0 instead of 2.
        /// </summary>
        private int resizeLargeImages = 2;
        private bool fitTableWidthToPage = true;
        private bool fixedColumnWidths = true;
        private bool enableFontSize = false;
        private int fontSize = 12;
        /// <summary>
        /// This field maps to EML2PDF.PaperOrientation. It is kept apart from paperOrientation
        /// below, which feeds EXCEL2PDF.PaperOrientation, even though both properties publish the
        /// parameter name PaperOrientation.
        /// </summary>
        private int emlToPdfPaperOrientation = -1;
        private bool disableVMLSupport = false;
        /// <summary>
        /// This string is copied as is to EML2PDF.DateFormat. Nothing here parses or checks it as a
        /// format pattern.
        /// </summary>
        private string dateFormat = "";
        private bool enableFontType = false;
        /// <summary>
        /// This font applies to the EML2PDF section only. The TEXT2PDF section reads fontType
        /// below, so the two sections can carry different fonts.
        /// </summary>
        private string emlToPdfFontType = "Arial Unicode MS";
        private bool removeRedundantObjects = true;
        private bool fitTablesToWindow = true;
        private bool preserveOriginalDate = false;

        /// <summary>
        /// This is the only PDF2PDF setting, copied unchanged to PDF2PDF.ALCWebServiceTimeout. No
        /// unit conversion or range check is applied here.
        /// </summary>
        private int aLCWebServiceTimeout = 1200;

        /// <summary>
        /// These fields feed the TEXT2PDF section. fontType is exposed through the unprefixed
        /// FontType property, whereas the EML2PDF font goes through EmlToPdfFontType.
        /// </summary>
        private string fontType = "Microsoft JhengHei";
        private decimal textToPdfLineSpacing = (decimal)8.0;
        private bool enableLegacyConversion = false;
        /// <summary>
        /// Both values start at 0 and pass through as TEXT2PDF.FontSize and TEXT2PDF.Pagesize. This
        /// class never maps 0 to any other value.
        /// </summary>
        private int textToPdfFontSize = 0;
        private int textToPdfPageSize = 0;
        private decimal textToPdfBottomMargin = (decimal)2.5;
        private decimal textToPdfLeftMargin = (decimal)3.2;
        /// <summary>
        /// This field is reached through the property TextTopdfRightMargin, whose name keeps the
        /// same lowercase spelling. The details constructor assigns the field directly rather than
        /// going through that property.
        /// </summary>
        private decimal textTopdfRightMargin = (decimal)3.0;
        private decimal textToPdfTopMargin = (decimal)2.5;

        /// <summary>
        /// These fields feed the EXCEL2PDF section.
        /// </summary>
        private bool fitAllColumnsToOnePage = true;
        private int paperOrientation = -1;
        private string paperSize = "Default";
        private string convertSheets = "All";
        private bool excelToPdfEnableMargin = false;
        /// <summary>
        /// Integer literals convert implicitly to decimal, so these four margins start at exactly 1
        /// without the cast the other margin fields use.
        /// </summary>
        private decimal excelToPdfBottomMargin = 1;
        private decimal excelToPdfLeftMargin = 1;
        private decimal excelTopdfRightMargin = 1;
        private decimal excelToPdfTopMargin = 1;
        /// <summary>
        /// PrintArea, like ConvertSheets and PaperSize above, is a free string copied unchanged. No
        /// list of allowed values is enforced anywhere in this class.
        /// </summary>
        private string printArea = "All";
        private bool enableAutoFitColumns = false;
        private bool includeSheetName = false;

        /// <summary>
        /// These fields feed the HTML2PDF section.
        /// </summary>
        private bool htmlToPdfEnableMargin = false;
        /// <summary>
        /// Decimal is the same System.Decimal type as the decimal keyword used in the other groups,
        /// so the two spellings behave identically in arithmetic and assignment.
        /// </summary>
        private Decimal htmlToPdfLeftMargin = (Decimal)0.3528;
        private Decimal htmlToPdfRightMargin = (Decimal)0.3528;
        private Decimal htmlToPdfTopMargin = (Decimal)2.54;
        private Decimal htmlToPdfBottomMargin = (Decimal)2.54;
        private int htmlToPdfResizeLargeImages = 0;
        /// <summary>
        /// This value is copied to HTML2PDF.ResizeScaleFactorPercent. It is stored as an int with
        /// no range enforced, so 0 or values above 100 pass through unchanged.
        /// </summary>
        private int resizeScaleFactorPercent = 100;
        private bool htmlToPdfFixedColumnWidths = false;
        private bool htmlToPdfFitTableWidthToPage = true;
        private bool htmlToPdfRemoveRedundantObjects = false;
        private bool htmlToPdfFitTablesToWindow = false;
        private bool enableTableLayout = true;
        /// <summary>
        /// pageSize and pageOrienation feed HTML2PDF.PageSize and HTML2PDF.PageOrientation through
        /// the PageSize and PageOrientation properties. Only the property name spells Orientation
        /// in full; the field keeps its own spelling.
        /// </summary>
        private int pageSize = 0;
        private int pageOrienation = 0;
        /// <summary>
        /// ConvertToXSDObject reads this field directly instead of through ProcessHTMLTable. The
        /// result is the same, because that property adds no logic.
        /// </summary>
        private bool processHTMLTable = false;

        /// <summary>
        /// These fields feed the MHT2PDF section. They start with the same margin values as the
        /// EML2PDF margins but are separate fields, so a change to one group leaves the other
        /// untouched.
        /// </summary>
        private bool mhtToPdfEnableMargin = false;
        private decimal mhtToPdfLeftMargin = (decimal)3.175;
        private decimal mhtToPdfRightMargin = (decimal)3.175;
        private decimal mhtToPdfTopMargin = (decimal)2.54;
        private decimal mhtToPdfbottomMargin = (decimal)2.54;
        private bool mhtToPdfremoveRedundantObjects = true;
        private bool mhtToPdffitTablesToWindow = true;

        /// <summary>
        /// This is the sole setting of the EXTERNALRESOURCELOADING section.
        /// </summary>
        private bool loadExternalResources = true;

        /// <summary>
        /// These three flags feed the DOC2HTML section.
        /// </summary>
        private bool embedFonts = false;
        private bool embedImages = false;
        private bool originalImageUrls = false;

        /// <summary>
        /// These fields feed the DOC2PDF section. Through KFXCondition attributes, the properties
        /// for the last three flags are tied to the property backed by extractHiddenText.
        /// </summary>
        private bool acceptAllRevisions = false;
        private bool removeComments = false;
        private bool extractHiddenText = false;
        private bool makeHiddenTextBold = false;
        private bool italicizeHiddenText = false;
        private bool underlineHiddenText = false;

        /// <summary>
        /// These three flags feed the FLATTENXFA section.
        /// </summary>
        private bool tryFlatteningXFAWithoutALC = false;
        private bool removePDFSecurity = false;
        private bool retainPDFFormState = false;

        /// <summary>
        /// This is the sole setting of the ANY2PDF section.
        /// </summary>
        private bool fallBackToPDF = false;

        /// <summary>
        /// These fields feed the PDF2PDFA section. allowedErrors is an int passed through unchanged
        /// to PDF2PDFA.AllowedErrors.
        /// </summary>
        private int allowedErrors = 128;
        private bool allowDowngrade = true;

        /// <summary>
        /// These four flags feed the SKIPCONVERSION section and are copied one to one in both
        /// directions.
        /// </summary>
        private bool inputPDFisaValidPDFA = false;
        private bool inputPDFhasAttachments = false;
        private bool inputPDFisSigned = false;
        private bool inputPDFhasUnknownFonts = false;

        /// <summary>
        /// These two flags feed the PDFCONCATENATION section.
        /// </summary>
        private bool enableBookmarks = false;
        private bool enablePageNumber = false;
        #endregion

        #region Constructor

        /// <summary>
        /// This constructor leaves every field at its initializer. Calling ConvertToXSDObject
        /// straight after it therefore produces a details object holding exactly those starting
        /// values, for example EncodingType "UTF-8" and ALCWebServiceTimeout 1200.
        /// </summary>
        public KfxConveterGrid()
        {

        }

        /// <summary>
        /// Each call builds a new AdvConversionDetails and fills all fifteen sections from the
        /// current field values; no section is left null and this instance is not modified. The
        /// copied values are bools, numbers and immutable strings, so later edits to this grid do
        /// not reach an object already returned, and edits to the returned object do not reach the
        /// grid. Every field is written here, and the details constructor reads every one of them
        /// back.
        /// </summary>
        public AdvConversionDetails ConvertToXSDObject()
        {
            AdvConversionDetails advConversionDetails = new AdvConversionDetails();
            // For the GENERAL section, OriginalDocumentFolder is taken from the backing field
            // rather than the property. This is equivalent, because the property's getter only
            // returns the field.
            advConversionDetails.GENERAL = new GENERAL();
            advConversionDetails.GENERAL.EnableAttachmentList = this.EnableAttachmentList;
            advConversionDetails.GENERAL.EnablePageHeader = this.EnablePageHeader;
            advConversionDetails.GENERAL.EncodingType = this.EncodingType;
            advConversionDetails.GENERAL.OriginalDocumentFolder = this.originalDocumentFolder;
            advConversionDetails.GENERAL.DebugLog = this.DebugLog;
            advConversionDetails.GENERAL.RemoveBlankPages = this.RemoveBlankPages;

            // EML2PDF takes the unprefixed EML properties (EnableMargin, LeftMargin and so on)
            // plus the two prefixed ones, EmlToPdfPaperOrientation and EmlToPdfFontType.
            advConversionDetails.EML2PDF = new EML2PDF();
            advConversionDetails.EML2PDF.EnableMargin = this.EnableMargin;
            advConversionDetails.EML2PDF.LeftMargin = this.LeftMargin;
            advConversionDetails.EML2PDF.RightMargin = this.RightMargin;
            advConversionDetails.EML2PDF.TopMargin = this.TopMargin;
            advConversionDetails.EML2PDF.BottomMargin = this.BottomMargin;
            advConversionDetails.EML2PDF.PgNmDistFromHeader = this.PgNmDistFromHeader;
            advConversionDetails.EML2PDF.ResizeLargeImages = this.ResizeLargeImages;
            advConversionDetails.EML2PDF.FitTableWidthToPage = this.FitTableWidthToPage;
            advConversionDetails.EML2PDF.FixedColumnWidths = this.FixedColumnWidths;
            // The source is EmlToPdfPaperOrientation, not PaperOrientation. The unprefixed
            // PaperOrientation holds the Excel setting and is written to
            // EXCEL2PDF.PaperOrientation further down.
            advConversionDetails.EML2PDF.PaperOrientation = this.EmlToPdfPaperOrientation;
            advConversionDetails.EML2PDF.DisableVMLSupport = this.DisableVMLSupport;
            advConversionDetails.EML2PDF.DateFormat = this.DateFormat;
            advConversionDetails.EML2PDF.EnableFontSize = this.EnableFontSize;
            advConversionDetails.EML2PDF.FontSize = this.FontSize;
            advConversionDetails.EML2PDF.EnableFontType = this.EnableFontType;
            // The source is EmlToPdfFontType, not FontType. The unprefixed FontType is the
            // TEXT2PDF font, written a few lines further on.
            advConversionDetails.EML2PDF.FontType = this.EmlToPdfFontType;
            advConversionDetails.EML2PDF.RemoveRedundantObjects = this.RemoveRedundantObjects;
            advConversionDetails.EML2PDF.FitTablesToWindow = this.FitTablesToWindow;
            advConversionDetails.EML2PDF.PreserveOriginalDate = this.PreserveOriginalDate;

            // PDF2PDF carries a single value.
            advConversionDetails.PDF2PDF = new PDF2PDF();
            advConversionDetails.PDF2PDF.ALCWebServiceTimeout = this.ALCWebServiceTimeout;

            // TEXT2PDF reads the unprefixed FontType and the TextToPdf properties. On a fresh
            // instance this writes FontSize 0, Pagesize 0, LineSpacing 8.0 and margins of 2.5,
            // 3.2, 3.0 and 2.5.
            advConversionDetails.TEXT2PDF = new TEXT2PDF();
            advConversionDetails.TEXT2PDF.FontType = this.FontType;
            advConversionDetails.TEXT2PDF.EnableLegacyConversion = this.EnableLegacyConversion;
            advConversionDetails.TEXT2PDF.FontSize = this.TextToPdfFontSize;
            advConversionDetails.TEXT2PDF.LineSpacing = this.TextToPdfLineSpacing;
            advConversionDetails.TEXT2PDF.BottomMargin = this.TextToPdfBottomMargin;
            advConversionDetails.TEXT2PDF.LeftMargin = this.TextToPdfLeftMargin;
            advConversionDetails.TEXT2PDF.RightMargin = this.TextTopdfRightMargin;
            advConversionDetails.TEXT2PDF.TopMargin = this.TextToPdfTopMargin;
            // The section member is spelled Pagesize. It receives TextToPdfPageSize, not the HTML
            // PageSize property.
            advConversionDetails.TEXT2PDF.Pagesize = this.TextToPdfPageSize;

            // On a fresh instance, EXCEL2PDF receives PaperOrientation -1, PaperSize "Default",
            // ConvertSheets "All", PrintArea "All" and all four margins set to 1.
            advConversionDetails.EXCEL2PDF = new EXCEL2PDF();
            advConversionDetails.EXCEL2PDF.FitAllColumnsToOnePage = this.FitAllColumnsToOnePage;
            advConversionDetails.EXCEL2PDF.PaperOrientation = this.PaperOrientation;
            advConversionDetails.EXCEL2PDF.PaperSize = this.PaperSize;
            advConversionDetails.EXCEL2PDF.ConvertSheets = this.ConvertSheets;
            advConversionDetails.EXCEL2PDF.EnableMargin = this.ExcelToPdfEnableMargin;
            advConversionDetails.EXCEL2PDF.BottomMargin = this.ExcelToPdfBottomMargin;
            advConversionDetails.EXCEL2PDF.LeftMargin = this.ExcelToPdfLeftMargin;
            advConversionDetails.EXCEL2PDF.RightMargin = this.ExcelTopdfRightMargin;
            advConversionDetails.EXCEL2PDF.TopMargin = this.ExcelToPdfTopMargin;
            advConversionDetails.EXCEL2PDF.PrintArea = this.PrintArea;
            advConversionDetails.EXCEL2PDF.EnableAutoFitColumns = this.EnableAutoFitColumns;
            advConversionDetails.EXCEL2PDF.IncludeSheetName = this.IncludeSheetName;

            // HTML2PDF takes the HtmlToPdf properties plus ResizeScaleFactorPercent,
            // EnableTableLayout, PageSize, PageOrientation and ProcessHTMLTable, which are written
            // to no other section.
            advConversionDetails.HTML2PDF = new HTML2PDF();
            advConversionDetails.HTML2PDF.EnableMargin = this.HtmlToPdfEnableMargin;
            advConversionDetails.HTML2PDF.LeftMargin = this.HtmlToPdfLeftMargin;
            advConversionDetails.HTML2PDF.RightMargin = this.HtmlToPdfRightMargin;
            advConversionDetails.HTML2PDF.TopMargin = this.HtmlToPdfTopMargin;
            advConversionDetails.HTML2PDF.BottomMargin = this.HtmlToPdfBottomMargin;
            advConversionDetails.HTML2PDF.ResizeLargeImages = this.HtmlToPdfResizeLargeImages;
            advConversionDetails.HTML2PDF.ResizeScaleFactorPercent = this.ResizeScaleFactorPercent;
            advConversionDetails.HTML2PDF.FixedColumnWidths = this.HtmlToPdfFixedColumnWidths;
            advConversionDetails.HTML2PDF.FitTableWidthToPage = this.HtmlToPdfFitTableWidthToPage;
            advConversionDetails.HTML2PDF.RemoveRedundantObjects = this.HtmlToPdfRemoveRedundantObjects;
            advConversionDetails.HTML2PDF.FitTablesToWindow = this.HtmlToPdfFitTablesToWindow;
            advConversionDetails.HTML2PDF.EnableTableLayout = this.EnableTableLayout;
            advConversionDetails.HTML2PDF.PageSize = this.PageSize;
            advConversionDetails.HTML2PDF.PageOrientation = this.PageOrientation;
            // The field is read directly here; the outcome matches the ProcessHTMLTable getter.
            advConversionDetails.HTML2PDF.ProcessHTMLTable = this.processHTMLTable;

            // MHT2PDF takes only the MhtToPdf properties, so changing the EML margins does not
            // move the MHT margins.
            advConversionDetails.MHT2PDF = new MHT2PDF();
            advConversionDetails.MHT2PDF.EnableMargin = this.MhtToPdfEnableMargin;
            advConversionDetails.MHT2PDF.LeftMargin = this.MhtToPdfLeftMargin;
            advConversionDetails.MHT2PDF.RightMargin = this.MhtToPdfRightMargin;
            advConversionDetails.MHT2PDF.TopMargin = this.MhtToPdfTopMargin;
            advConversionDetails.MHT2PDF.BottomMargin = this.MhtToPdfBottomMargin;
            advConversionDetails.MHT2PDF.RemoveRedundantObjects = this.MhtToPdfRemoveRedundantObjects;
            advConversionDetails.MHT2PDF.FitTablesToWindow = this.MhtToPdfFitTablesToWindow;

            // One-value and two-value sections follow: EXTERNALRESOURCELOADING, then PDF2PDFA with
            // AllowedErrors and AllowDowngrade.
            advConversionDetails.EXTERNALRESOURCELOADING = new EXTERNALRESOURCELOADING();
            advConversionDetails.EXTERNALRESOURCELOADING.LoadExternalResources = this.LoadExternalResources;

            advConversionDetails.PDF2PDFA = new PDF2PDFA();
            advConversionDetails.PDF2PDFA.AllowedErrors = this.AllowedErrors;
            advConversionDetails.PDF2PDFA.AllowDowngrade = this.AllowDowngrade;

            // DOC2HTML receives its three embedding and image flags in the same order they are
            // declared.
            advConversionDetails.DOC2HTML = new DOC2HTML();
            advConversionDetails.DOC2HTML.EmbedFonts = this.EmbedFonts;
            advConversionDetails.DOC2HTML.EmbedImages = this.EmbedImages;
            advConversionDetails.DOC2HTML.OriginalImageUrls = this.OriginalImageUrls;

            // DOC2PDF copies the three hidden-text styling flags whatever ExtractHiddenText holds.
            // The KFXCondition attributes on those properties have no effect on what this method
            // writes.
            advConversionDetails.DOC2PDF = new DOC2PDF();
            advConversionDetails.DOC2PDF.AcceptAllRevisions = this.AcceptAllRevisions;
            advConversionDetails.DOC2PDF.RemoveComments = this.RemoveComments;
            advConversionDetails.DOC2PDF.ExtractHiddenText = this.ExtractHiddenText;
            advConversionDetails.DOC2PDF.MakeHiddenTextBold = this.MakeHiddenTextBold;
            advConversionDetails.DOC2PDF.ItalicizeHiddenText = this.ItalicizeHiddenText;
            advConversionDetails.DOC2PDF.UnderlineHiddenText = this.UnderlineHiddenText;

            // FLATTENXFA receives its three flags as they stand.
            advConversionDetails.FLATTENXFA = new FLATTENXFA();
            advConversionDetails.FLATTENXFA.TryFlatteningXFAWithoutALC = this.TryFlatteningXFAWithoutALC;
            advConversionDetails.FLATTENXFA.RemovePDFSecurity = this.RemovePDFSecurity;
            advConversionDetails.FLATTENXFA.RetainPDFFormState = this.RetainPDFFormState;

            // ANY2PDF carries only FallBackToPDF.
            advConversionDetails.ANY2PDF = new ANY2PDF();
            advConversionDetails.ANY2PDF.FallBackToPDF = this.FallBackToPDF;

            // SKIPCONVERSION receives all four input flags, copied one to one.
            advConversionDetails.SKIPCONVERSION = new SKIPCONVERSION();
            advConversionDetails.SKIPCONVERSION.InputPDFisaValidPDFA = this.InputPDFisaValidPDFA;
            advConversionDetails.SKIPCONVERSION.InputPDFhasAttachments = this.InputPDFhasAttachments;
            advConversionDetails.SKIPCONVERSION.InputPDFisSigned = this.InputPDFisSigned;
            advConversionDetails.SKIPCONVERSION.InputPDFhasUnknownFonts = this.InputPDFhasUnknownFonts;

            // PDFCONCATENATION receives the last two flags.
            advConversionDetails.PDFCONCATENATION = new PDFCONCATENATION();
            advConversionDetails.PDFCONCATENATION.EnableBookmarks = this.EnableBookmarks;
            advConversionDetails.PDFCONCATENATION.EnablePageNumber = this.EnablePageNumber;

            // The returned object has all fifteen sections set to new instances, and the caller
            // owns it outright.
            return advConversionDetails;
        }

        /// <summary>
        /// This constructor loads the grid from a stored AdvConversionDetails. The argument itself
        /// must not be null, because the first member access would throw NullReferenceException.
        /// Each null section is replaced by a new instance assigned onto the argument, so the
        /// caller's object is changed and has no null sections once this returns. For a section
        /// that was missing, the values come from that section type's new instance rather than from
        /// this class's field initializers, since every field here is overwritten.
        /// </summary>
        public KfxConveterGrid(AdvConversionDetails conversionDetails)
        {
            // Every section follows the same pattern: create it if it is null, then copy from it.
            // Without the check, a missing section would throw on the first read below.
            if (conversionDetails.GENERAL == null)
            {
                conversionDetails.GENERAL = new GENERAL();
            }
            // Most assignments go through properties, and a few assign the field directly; since
            // each setter only stores the value, both give the same result. The order of
            // assignments within a section has no effect.
            this.EnableAttachmentList = conversionDetails.GENERAL.EnableAttachmentList;
            this.EnablePageHeader = conversionDetails.GENERAL.EnablePageHeader;
            this.EncodingType = conversionDetails.GENERAL.EncodingType;
            // A null OriginalDocumentFolder in the section is stored as null. There is no fallback
            // to the empty starting value, and the same holds for EncodingType and the other
            // strings.
            this.OriginalDocumentFolder = conversionDetails.GENERAL.OriginalDocumentFolder;
            this.DebugLog = conversionDetails.GENERAL.DebugLog;
            this.RemoveBlankPages = conversionDetails.GENERAL.RemoveBlankPages;

            if (conversionDetails.EML2PDF == null)
            {
                conversionDetails.EML2PDF = new EML2PDF();
            }
            this.EnableMargin = conversionDetails.EML2PDF.EnableMargin;
            this.LeftMargin = conversionDetails.EML2PDF.LeftMargin;
            this.RightMargin = conversionDetails.EML2PDF.RightMargin;
            this.TopMargin = conversionDetails.EML2PDF.TopMargin;
            this.BottomMargin = conversionDetails.EML2PDF.BottomMargin;
            this.PgNmDistFromHeader = conversionDetails.EML2PDF.PgNmDistFromHeader;
            this.ResizeLargeImages = conversionDetails.EML2PDF.ResizeLargeImages;
            this.FitTableWidthToPage = conversionDetails.EML2PDF.FitTableWidthToPage;
            this.FixedColumnWidths = conversionDetails.EML2PDF.FixedColumnWidths;
            // This is the inverse of the mapping in ConvertToXSDObject: EML2PDF.PaperOrientation
            // goes into EmlToPdfPaperOrientation, and the Excel PaperOrientation is left
            // untouched.
            this.EmlToPdfPaperOrientation = conversionDetails.EML2PDF.PaperOrientation;
            this.DisableVMLSupport = conversionDetails.EML2PDF.DisableVMLSupport;
            this.DateFormat = conversionDetails.EML2PDF.DateFormat;
            this.EnableFontSize = conversionDetails.EML2PDF.EnableFontSize;
            this.FontSize = conversionDetails.EML2PDF.FontSize;
            this.EnableFontType = conversionDetails.EML2PDF.EnableFontType;
            // EML2PDF.FontType is stored in EmlToPdfFontType, so the TEXT2PDF font loaded below is
            // not overwritten.
            this.EmlToPdfFontType = conversionDetails.EML2PDF.FontType;
            this.RemoveRedundantObjects = conversionDetails.EML2PDF.RemoveRedundantObjects;
            this.FitTablesToWindow = conversionDetails.EML2PDF.FitTablesToWindow;
            // The field is assigned directly, which is equivalent to the PreserveOriginalDate
            // setter.
            this.preserveOriginalDate = conversionDetails.EML2PDF.PreserveOriginalDate;

            if (conversionDetails.PDF2PDF == null)
            {
                conversionDetails.PDF2PDF = new PDF2PDF();
            }
            // The timeout arrives exactly as stored in the section; no clamping is applied.
            this.ALCWebServiceTimeout = conversionDetails.PDF2PDF.ALCWebServiceTimeout;

            if (conversionDetails.TEXT2PDF == null)
            {
                conversionDetails.TEXT2PDF = new TEXT2PDF();
            }
            // TEXT2PDF.FontType lands in the unprefixed FontType property.
            this.FontType = conversionDetails.TEXT2PDF.FontType;
            this.EnableLegacyConversion = conversionDetails.TEXT2PDF.EnableLegacyConversion;
            // The order here differs from ConvertToXSDObject, but each value still returns to the
            // property it came from: LineSpacing to TextToPdfLineSpacing and Pagesize to
            // TextToPdfPageSize.
            this.TextToPdfLineSpacing = conversionDetails.TEXT2PDF.LineSpacing;
            this.TextToPdfFontSize = conversionDetails.TEXT2PDF.FontSize;
            this.TextToPdfPageSize = conversionDetails.TEXT2PDF.Pagesize;
            this.TextToPdfBottomMargin = conversionDetails.TEXT2PDF.BottomMargin;
            this.TextToPdfTopMargin = conversionDetails.TEXT2PDF.TopMargin;
            this.TextToPdfLeftMargin = conversionDetails.TEXT2PDF.LeftMargin;
            // The field is assigned directly, which matches what the TextTopdfRightMargin setter
            // would do.
            this.textTopdfRightMargin = conversionDetails.TEXT2PDF.RightMargin;

            if (conversionDetails.EXCEL2PDF == null)
            {
                conversionDetails.EXCEL2PDF = new EXCEL2PDF();
            }
            this.FitAllColumnsToOnePage = conversionDetails.EXCEL2PDF.FitAllColumnsToOnePage;
            // EXCEL2PDF.PaperOrientation goes to the unprefixed PaperOrientation, which is the
            // Excel setting.
            this.PaperOrientation = conversionDetails.EXCEL2PDF.PaperOrientation;
            this.PaperSize = conversionDetails.EXCEL2PDF.PaperSize;
            this.ConvertSheets = conversionDetails.EXCEL2PDF.ConvertSheets;
            this.ExcelToPdfEnableMargin = conversionDetails.EXCEL2PDF.EnableMargin;
            this.ExcelToPdfBottomMargin = conversionDetails.EXCEL2PDF.BottomMargin;
            this.ExcelToPdfLeftMargin = conversionDetails.EXCEL2PDF.LeftMargin;
            this.ExcelTopdfRightMargin = conversionDetails.EXCEL2PDF.RightMargin;
            this.ExcelToPdfTopMargin = conversionDetails.EXCEL2PDF.TopMargin;
            this.PrintArea = conversionDetails.EXCEL2PDF.PrintArea;
            this.EnableAutoFitColumns = conversionDetails.EXCEL2PDF.EnableAutoFitColumns;
            this.IncludeSheetName = conversionDetails.EXCEL2PDF.IncludeSheetName;

            if (conversionDetails.HTML2PDF == null)
            {
                conversionDetails.HTML2PDF = new HTML2PDF();
            }
            // HTML2PDF values go to the HtmlToPdf properties and to the section-only properties
            // that follow.
            this.HtmlToPdfEnableMargin = conversionDetails.HTML2PDF.EnableMargin;
            this.HtmlToPdfLeftMargin = conversionDetails.HTML2PDF.LeftMargin;
            this.HtmlToPdfRightMargin = conversionDetails.HTML2PDF.RightMargin;
            this.HtmlToPdfTopMargin = conversionDetails.HTML2PDF.TopMargin;
            this.HtmlToPdfBottomMargin = conversionDetails.HTML2PDF.BottomMargin;
            this.HtmlToPdfResizeLargeImages = conversionDetails.HTML2PDF.ResizeLargeImages;
            this.ResizeScaleFactorPercent = conversionDetails.HTML2PDF.ResizeScaleFactorPercent;
            this.HtmlToPdfFixedColumnWidths = conversionDetails.HTML2PDF.FixedColumnWidths;
            this.HtmlToPdfFitTableWidthToPage = conversionDetails.HTML2PDF.FitTableWidthToPage;
            this.HtmlToPdfRemoveRedundantObjects = conversionDetails.HTML2PDF.RemoveRedundantObjects;
            this.HtmlToPdfFitTablesToWindow = conversionDetails.HTML2PDF.FitTablesToWindow;
            this.EnableTableLayout = conversionDetails.HTML2PDF.EnableTableLayout;
            // HTML2PDF.PageSize goes to PageSize, which stores it in pageSize. The TEXT2PDF size
            // was already loaded into TextToPdfPageSize above.
            this.PageSize = conversionDetails.HTML2PDF.PageSize;
            // PageOrientation's setter stores the value in the field pageOrienation.
            this.PageOrientation = conversionDetails.HTML2PDF.PageOrientation;
            this.ProcessHTMLTable = conversionDetails.HTML2PDF.ProcessHTMLTable;

            if (conversionDetails.MHT2PDF == null)
            {
                conversionDetails.MHT2PDF = new MHT2PDF();
            }
            // MHT2PDF fills only the MhtToPdf properties.
            this.MhtToPdfEnableMargin = conversionDetails.MHT2PDF.EnableMargin;
            this.MhtToPdfLeftMargin = conversionDetails.MHT2PDF.LeftMargin;
            this.MhtToPdfRightMargin = conversionDetails.MHT2PDF.RightMargin;
            this.MhtToPdfTopMargin = conversionDetails.MHT2PDF.TopMargin;
            this.MhtToPdfBottomMargin = conversionDetails.MHT2PDF.BottomMargin;
            this.MhtToPdfRemoveRedundantObjects = conversionDetails.MHT2PDF.RemoveRedundantObjects;
            this.MhtToPdfFitTablesToWindow = conversionDetails.MHT2PDF.FitTablesToWindow;

            if (conversionDetails.EXTERNALRESOURCELOADING == null)
            {
                conversionDetails.EXTERNALRESOURCELOADING = new EXTERNALRESOURCELOADING();
            }
            // This section supplies a single flag.
            this.LoadExternalResources = conversionDetails.EXTERNALRESOURCELOADING.LoadExternalResources;

            if (conversionDetails.PDF2PDFA == null)
            {
                conversionDetails.PDF2PDFA = new PDF2PDFA();
            }
            // AllowedErrors arrives as an int, unchanged.
            this.AllowedErrors = conversionDetails.PDF2PDFA.AllowedErrors;
            this.AllowDowngrade = conversionDetails.PDF2PDFA.AllowDowngrade;

            if (conversionDetails.DOC2HTML == null)
            {
                conversionDetails.DOC2HTML = new DOC2HTML();
            }
            // DOC2HTML supplies its three flags here.
            this.EmbedFonts = conversionDetails.DOC2HTML.EmbedFonts;
            this.EmbedImages = conversionDetails.DOC2HTML.EmbedImages;
            this.OriginalImageUrls = conversionDetails.DOC2HTML.OriginalImageUrls;

            if (conversionDetails.DOC2PDF == null)
            {
                conversionDetails.DOC2PDF = new DOC2PDF();
            }
            // DOC2PDF values load one to one into the matching properties.
            this.AcceptAllRevisions = conversionDetails.DOC2PDF.AcceptAllRevisions;
            this.RemoveComments = conversionDetails.DOC2PDF.RemoveComments;
            // ExtractHiddenText loads independently of the three styling flags, each of which is
            // read even when ExtractHiddenText is false.
            this.ExtractHiddenText = conversionDetails.DOC2PDF.ExtractHiddenText;
            this.MakeHiddenTextBold = conversionDetails.DOC2PDF.MakeHiddenTextBold;
            // The field is assigned directly, which is equivalent to the ItalicizeHiddenText
            // setter.
            this.italicizeHiddenText = conversionDetails.DOC2PDF.ItalicizeHiddenText;
            this.UnderlineHiddenText = conversionDetails.DOC2PDF.UnderlineHiddenText;

            if (conversionDetails.FLATTENXFA == null)
            {
                conversionDetails.FLATTENXFA = new FLATTENXFA();
            }
            // FLATTENXFA supplies three flags.
            this.TryFlatteningXFAWithoutALC = conversionDetails.FLATTENXFA.TryFlatteningXFAWithoutALC;
            this.RemovePDFSecurity = conversionDetails.FLATTENXFA.RemovePDFSecurity;
            this.RetainPDFFormState = conversionDetails.FLATTENXFA.RetainPDFFormState;

            if (conversionDetails.ANY2PDF == null)
            {
                conversionDetails.ANY2PDF = new ANY2PDF();
            }
            // ANY2PDF supplies one flag.
            this.FallBackToPDF = conversionDetails.ANY2PDF.FallBackToPDF;

            if (conversionDetails.SKIPCONVERSION == null)
            {
                conversionDetails.SKIPCONVERSION = new SKIPCONVERSION();
            }
            // SKIPCONVERSION supplies four flags.
            this.InputPDFisaValidPDFA = conversionDetails.SKIPCONVERSION.InputPDFisaValidPDFA;
            this.InputPDFhasAttachments = conversionDetails.SKIPCONVERSION.InputPDFhasAttachments;
            this.InputPDFisSigned = conversionDetails.SKIPCONVERSION.InputPDFisSigned;
            this.InputPDFhasUnknownFonts = conversionDetails.SKIPCONVERSION.InputPDFhasUnknownFonts;

            if (conversionDetails.PDFCONCATENATION == null)
            {
                conversionDetails.PDFCONCATENATION = new PDFCONCATENATION();
            }
            // After these last two assignments, every field holds a value taken from
            // conversionDetails.
            this.EnableBookmarks = conversionDetails.PDFCONCATENATION.EnableBookmarks;
            this.EnablePageNumber = conversionDetails.PDFCONCATENATION.EnablePageNumber;
        }
        #endregion

        /// <summary>
        /// Original Document Folder
        /// </summary>
        [Category("KFXParameterCategoryGeneral")]
        [Description("KFXParameterOriginalDocumentFolder")]
        [KFXParameter("OriginalDocumentFolder", Default = "")]
        public string OriginalDocumentFolder
        {
            // The getter returns the stored path string unchanged. Nothing here checks that the
            // folder exists or that the value is non-null.
            get
            {
                return this.originalDocumentFolder;
            }

            // The setter accepts any string, including null or empty, and ConvertToXSDObject
            // copies whatever is held.
            set
            {
                this.originalDocumentFolder = value;
            }
        }

        /// <summary>
        /// Enable Page Header
        /// </summary>
        [Category("KFXParameterCategoryGeneral")]
        [Description("KFXParameterEnablePageHeader")]
        [KFXParameter("EnablePageHeader", Default = true)]
        public bool EnablePageHeader
        {
            // This value flows to GENERAL.EnablePageHeader in ConvertToXSDObject.
            get
            {
                return this.enablePageHeader;
            }

            set
            {
                this.enablePageHeader = value;
            }
        }

        /// <summary>
        /// Encoding Type
        /// </summary>
        [Category("KFXParameterCategoryGeneral")]
        [Description("KFXParameterEncodingType")]
        [KFXParameter("EncodingType", Default = "UTF-8")]
        public string EncodingType
        {
            // This value flows to GENERAL.EncodingType as a raw string. The class neither resolves
            // it to an Encoding object nor checks the name.
            get
            {
                return this.encodingType;
            }

            set
            {
                this.encodingType = value;
            }
        }

        /// <summary>
        /// Enable Attachment List
        /// </summary>
        [Category("KFXParameterCategoryGeneral")]
        [Description("KFXParameterEnableAttachmentList")]
        [KFXParameter("EnableAttachmentList", Default = true)]
        public bool EnableAttachmentList
        {
            // This value flows to GENERAL.EnableAttachmentList.
            get
            {
                return this.enableAttachmentList;
            }

            set
            {
                this.enableAttachmentList = value;
            }
        }

        /// <summary>
        /// The property is backed by debugLog and carried in GENERAL.DebugLog. The Default given in
        /// KFXParameter is metadata only; no code here applies it to the field.
        /// </summary>
        [Category("KFXParameterCategoryGeneral")]
        [Description("KFXParameterDebugLog")]
        [KFXParameter("DebugLog", Default = false)]
        public bool DebugLog
        {
            get
            {
                return this.debugLog;
            }

            set
            {
                this.debugLog = value;
            }
        }

        /// <summary>
        /// The property is backed by removeBlankPages and carried in GENERAL.RemoveBlankPages. As
        /// with DebugLog, the attribute's Default is not applied to the field by this class.
        /// </summary>
        [Category("KFXParameterCategoryGeneral")]
        [Description("KFXParameterRemoveBlankPages")]
        [KFXParameter("RemoveBlankPages", Default = false)]
        public bool RemoveBlankPages
        {
            get
            {
                return this.removeBlankPages;
            }

            set
            {
                this.removeBlankPages = value;
            }
        }

        /// <summary>
        /// Enable Margin
        /// </summary>
        [Category("KFXParameterCategoryEml2Pdf")]
        [Description("KFXParameterEnableMargin")]
        [KFXParameter("EnableMargin", Default = false)]
        public bool EnableMargin
        {
            // The parameter name EnableMargin is also published by ExcelToPdfEnableMargin,
            // HtmlToPdfEnableMargin and MhtToPdfEnableMargin; only the Category separates them.
            get
            {
                return this.enableMargin;
            }

            set
            {
                this.enableMargin = value;
            }
        }

        /// <summary>
        /// Left Margin
        /// </summary>
        [Category("KFXParameterCategoryEml2Pdf")]
        [Description("KFXParameterLeftMargin")]
        [KFXParameter("LeftMargin", Default = 3.175)]
        public decimal LeftMargin
        {
            // The margin is stored and copied whether EnableMargin is true or false, because the
            // two values travel independently.
            get
            {
                return this.leftMargin;
            }

            set
            {
                this.leftMargin = value;
            }
        }

        /// <summary>
        /// Right Margin
        /// </summary>
        [Category("KFXParameterCategoryEml2Pdf")]
        [Description("KFXParameterRightMargin")]
        [KFXParameter("RightMargin", Default = 3.175)]
        public decimal RightMargin
        {
            // The setter has no range check, so a negative or zero margin is stored and passed on
            // as given.
            get
            {
                return this.rightMargin;
            }

            set
            {
                this.rightMargin = value;
            }
        }
        /// <summary>
        /// Top Margin
        /// </summary>
        [Category("KFXParameterCategoryEml2Pdf")]
        [Description("KFXParameterTopMargin")]
        [KFXParameter("TopMargin", Default = 2.54)]
        public decimal TopMargin
        {
            // The parameter name TopMargin is shared with the Text2Pdf, Excel2Pdf, Html2Pdf and
            // Mht2Pdf top margins.
            get
            {
                return this.topMargin;
            }

            set
            {
                this.topMargin = value;
            }
        }

        /// <summary>
        /// Bottom Margin
        /// </summary>
        [Category("KFXParameterCategoryEml2Pdf")]
        [Description("KFXParameterBottomMargin")]
        [KFXParameter("BottomMargin", Default = 2.54)]
        public decimal BottomMargin
        {
            // The parameter name BottomMargin is shared in the same way as TopMargin, and the
            // value maps to EML2PDF.BottomMargin.
            get
            {
                return this.bottomMargin;
            }

            set
            {
                this.bottomMargin = value;
            }
        }

        /// <summary>
        /// Page number distance from header
        /// </summary>
        [Category("KFXParameterCategoryEml2Pdf")]
        [Description("KFXParameterPgNmDistFromHeader")]
        [KFXParameter("PgNmDistFromHeader", Default = 1.3)]
        public decimal PgNmDistFromHeader
        {
            // This value is written only to EML2PDF.PgNmDistFromHeader; no other section has a
            // matching value.
            get
            {
                return this.pgNmDistFromHeader;
            }

            set
            {
                this.pgNmDistFromHeader = value;
            }
        }

        /// <summary>
        /// Resize large images
        /// </summary>
        [Category("KFXParameterCategoryEml2Pdf")]
        [Description("KFXParameterResizeLargeImages")]
        [KFXParameter("ResizeLargeImages", Default = 2)]
        public int ResizeLargeImages
        {
            // The parameter name ResizeLargeImages is shared with HtmlToPdfResizeLargeImages under
            // the Html2Pdf category.
            get
            {
                return this.resizeLargeImages;
            }

            set
            {
                this.resizeLargeImages = value;
            }
        }

        /// <summary>
        /// Fit Table Width To Page
        /// </summary>
        [Category("KFXParameterCategoryEml2Pdf")]
        [Description("KFXParameterFitTableWidthToPage")]
        [KFXParameter("FitTableWidthToPage", Default = true)]
        public bool FitTableWidthToPage
        {
            // FitTableWidthToPage is published again by HtmlToPdfFitTableWidthToPage under its own
            // category.
            get
            {
                return this.fitTableWidthToPage;
            }

            set
            {
                this.fitTableWidthToPage = value;
            }
        }

        /// <summary>
        /// Fixed Column Widths
        /// </summary>
        [Category("KFXParameterCategoryEml2Pdf")]
        [Description("KFXParameterFixedColumnWidths")]
        [KFXParameter("FixedColumnWidths", Default = false)]
        public bool FixedColumnWidths
        {
            // The parameter name FixedColumnWidths is shared with HtmlToPdfFixedColumnWidths.
            get
            {
                return this.fixedColumnWidths;
            }

            set
            {
                this.fixedColumnWidths = value;
            }
        }

        /// <summary>
        /// Enable Font Size
        /// </summary>
        [Category("KFXParameterCategoryEml2Pdf")]
        [Description("KFXParameterEnableFontSize")]
        [KFXParameter("EnableFontSize", Default = false)]
        public bool EnableFontSize
        {
            // EnableFontSize and FontSize are written as a pair but stay independent, so FontSize
            // keeps its value while EnableFontSize is false.
            get
            {
                return this.enableFontSize;
            }

            set
            {
                this.enableFontSize = value;
            }
        }

        /// <summary>
        /// Font Size
        /// </summary>
        [Category("KFXParameterCategoryEml2Pdf")]
        [Description("KFXParameterFontSize")]
        [KFXParameter("FontSize", Default = 12)]
        public int FontSize
        {
            // The parameter name FontSize is also used by TextToPdfFontSize in the Text2Pdf
            // category.
            get
            {
                return this.fontSize;
            }

            set
            {
                this.fontSize = value;
            }
        }

        /// <summary>
        /// The property name differs from its parameter name, PaperOrientation, which the Excel
        /// property PaperOrientation also publishes. ConvertToXSDObject sends this one to EML2PDF.
        /// </summary>
        [Category("KFXParameterCategoryEml2Pdf")]
        [Description("KFXParameterPaperOrientation")]
        [KFXParameter("PaperOrientation", Default = -1)]
        public int EmlToPdfPaperOrientation
        {
            get
            {
                return this.emlToPdfPaperOrientation;
            }

            set
            {
                this.emlToPdfPaperOrientation = value;
            }
        }

        /// <summary>
        /// This value is written only to EML2PDF.DisableVMLSupport.
        /// </summary>
        [Category("KFXParameterCategoryEml2Pdf")]
        [Description("KFXParameterDisableVMLSupport")]
        [KFXParameter("DisableVMLSupport", Default = false)]
        public bool DisableVMLSupport
        {
            get
            {
                return this.disableVMLSupport;
            }

            set
            {
                this.disableVMLSupport = value;
            }
        }

        /// <summary>
        /// An empty string here is passed through like any other value.
        /// </summary>
        [Category("KFXParameterCategoryEml2Pdf")]
        [Description("KFXParameterDateFormat")]
        [KFXParameter("DateFormat", Default = "")]
        public string DateFormat
        {
            get
            {
                return this.dateFormat;
            }

            set
            {
                this.dateFormat = value;
            }
        }

        /// <summary>
        /// This flag pairs with EmlToPdfFontType just as EnableFontSize pairs with FontSize, and
        /// neither value clears the other.
        /// </summary>
        [Category("KFXParameterCategoryEml2Pdf")]
        [Description("KFXParameterEnableFontType")]
        [KFXParameter("EnableFontType", Default = false)]
        public bool EnableFontType
        {
            get
            {
                return this.enableFontType;
            }

            set
            {
                this.enableFontType = value;
            }
        }

        /// <summary>
        /// The parameter name FontType is also published by the Text2Pdf FontType property. Here
        /// the property is EmlToPdfFontType, which feeds EML2PDF.FontType.
        /// </summary>
        [Category("KFXParameterCategoryEml2Pdf")]
        [Description("KFXParameterFontType")]
        [KFXParameter("FontType", Default = "Arial Unicode MS")]
        public string EmlToPdfFontType
        {
            get
            {
                return this.emlToPdfFontType;
            }

            set
            {
                this.emlToPdfFontType = value;
            }
        }

        /// <summary>
        /// Remove Redundant Objects
        /// </summary>
        [Category("KFXParameterCategoryEml2Pdf")]
        [Description("KFXParameterRemoveRedundantObjects")]
        [KFXParameter("RemoveRedundantObjects", Default = false)]
        public bool RemoveRedundantObjects
        {
            // The parameter name RemoveRedundantObjects is shared with the Html2Pdf and Mht2Pdf
            // properties of the same suffix.
            get
            {
                return this.removeRedundantObjects;
            }

            set
            {
                this.removeRedundantObjects = value;
            }
        }

        /// <summary>
        /// Fit Tables To Window
        /// </summary>
        [Category("KFXParameterCategoryEml2Pdf")]
        [Description("KFXParameterFitTablesToWindow")]
        [KFXParameter("FitTablesToWindow", Default = false)]
        public bool FitTablesToWindow
        {
            // The parameter name FitTablesToWindow is shared with HtmlToPdfFitTablesToWindow and
            // MhtToPdfFitTablesToWindow.
            get
            {
                return this.fitTablesToWindow;
            }

            set
            {
                this.fitTablesToWindow = value;
            }
        }

        /// <summary>
        /// This value is written only to EML2PDF.PreserveOriginalDate.
        /// </summary>
        [Category("KFXParameterCategoryEml2Pdf")]
        [Description("KFXParameterPreserveOriginalDate")]
        [KFXParameter("PreserveOriginalDate", Default = false)]
        public bool PreserveOriginalDate
        {
            get
            {
                return this.preserveOriginalDate;
            }

            set
            {
                this.preserveOriginalDate = value;
            }
        }

        /// <summary>
        /// This is the only property in the Pdf2Pdf category, stored as an int.
        /// </summary>
        [Category("KFXParameterCategoryPdf2Pdf")]
        [Description("KFXParameterALCWebServiceTimeout")]
        [KFXParameter("ALCWebServiceTimeout", Default = 1200)]
        public int ALCWebServiceTimeout
        {
            get
            {
                return this.aLCWebServiceTimeout;
            }

            set
            {
                this.aLCWebServiceTimeout = value;
            }
        }

        /// <summary>
        /// The unprefixed name FontType serves the Text2Pdf section. Renaming it to match the other
        /// prefixed properties would mean changing both mapping methods.
        /// </summary>
        [Category("KFXParameterCategoryText2Pdf")]
        [Description("KFXParameterFontType")]
        [KFXParameter("FontType", Default = "Microsoft JhengHei")]
        public string FontType
        {
            get
            {
                return this.fontType;
            }

            set
            {
                this.fontType = value;
            }
        }

        /// <summary>
        /// Line spacing is a decimal and is copied to TEXT2PDF.LineSpacing without rounding.
        /// </summary>
        [Category("KFXParameterCategoryText2Pdf")]
        [Description("KFXParameterLineSpacing")]
        [KFXParameter("LineSpacing", Default = 8.0)]
        public decimal TextToPdfLineSpacing
        {
            get
            {
                return this.textToPdfLineSpacing;
            }

            set
            {
                this.textToPdfLineSpacing = value;
            }
        }

        /// <summary>
        /// This value is written only to TEXT2PDF.EnableLegacyConversion.
        /// </summary>
        [Category("KFXParameterCategoryText2Pdf")]
        [Description("KFXParameterEnableLegacyConversion")]
        [KFXParameter("EnableLegacyConversion", Default = false)]
        public bool EnableLegacyConversion
        {
            get
            {
                return this.enableLegacyConversion;
            }

            set
            {
                this.enableLegacyConversion = value;
            }
        }
        /// <summary>
        /// The value is published under the parameter name FontSize in the Text2Pdf category and
        /// maps to TEXT2PDF.FontSize.
        /// </summary>
        [Category("KFXParameterCategoryText2Pdf")]
        [Description("KFXParameterFontSize")]
        [KFXParameter("FontSize", Default = 9)]
        public int TextToPdfFontSize
        {
            get
            {
                return this.textToPdfFontSize;
            }

            set
            {
                this.textToPdfFontSize = value;
            }
        }

        /// <summary>
        /// The parameter name PageSize is also used by the Html2Pdf PageSize property. This one
        /// maps to the differently spelled TEXT2PDF.Pagesize.
        /// </summary>
        [Category("KFXParameterCategoryText2Pdf")]
        [Description("KFXParameterPageSize")]
        [KFXParameter("PageSize", Default = 4)]
        public int TextToPdfPageSize
        {
            get
            {
                return this.textToPdfPageSize;
            }

            set
            {
                this.textToPdfPageSize = value;
            }
        }

        /// <summary>
        /// Text To PDF margin
        /// </summary>
        [Category("KFXParameterCategoryText2Pdf")]
        [Description("KFXParameterBottomMargin")]
        [KFXParameter("BottomMargin", Default = 2.5)]
        public decimal TextToPdfBottomMargin
        {
            // The four Text2Pdf margins have no enabling flag of their own and are always copied.
            get
            {
                return this.textToPdfBottomMargin;
            }

            set
            {
                this.textToPdfBottomMargin = value;
            }
        }

        /// <summary>
        /// Text To PDF margin
        /// </summary>
        [Category("KFXParameterCategoryText2Pdf")]
        [Description("KFXParameterLeftMargin")]
        [KFXParameter("LeftMargin", Default = 3.2)]
        public decimal TextToPdfLeftMargin
        {
            get
            {
                return this.textToPdfLeftMargin;
            }

            set
            {
                this.textToPdfLeftMargin = value;
            }
        }

        /// <summary>
        /// Text To PDF margin
        /// </summary>
        [Category("KFXParameterCategoryText2Pdf")]
        [Description("KFXParameterRightMargin")]
        [KFXParameter("RightMargin", Default = 3.0)]
        public decimal TextTopdfRightMargin
        {
            // The property name keeps the lowercase "Topdf" spelling of its field, and both
            // mapping methods refer to it by that name.
            get
            {
                return this.textTopdfRightMargin;
            }

            set
            {
                this.textTopdfRightMargin = value;
            }
        }

        /// <summary>
        /// Text To PDF Top Margin
        /// </summary>
        [Category("KFXParameterCategoryText2Pdf")]
        [Description("KFXParameterTopMargin")]
        [KFXParameter("TopMargin", Default = 2.5)]
        public decimal TextToPdfTopMargin
        {
            get
            {
                return this.textToPdfTopMargin;
            }

            set
            {
                this.textToPdfTopMargin = value;
            }
        }

        /// <summary>
        /// This value is written only to EXCEL2PDF.FitAllColumnsToOnePage.
        /// </summary>
        [Category("KFXParameterCategoryExcel2Pdf")]
        [Description("KFXParameterFitAllColumnsToOnePage")]
        [KFXParameter("FitAllColumnsToOnePage", Default = true)]
        public bool FitAllColumnsToOnePage
        {
            get
            {
                return this.fitAllColumnsToOnePage;
            }

            set
            {
                this.fitAllColumnsToOnePage = value;
            }
        }

        /// <summary>
        /// The unprefixed PaperOrientation belongs to Excel2Pdf, and EXCEL2PDF.PaperOrientation is
        /// its only target.
        /// </summary>
        [Category("KFXParameterCategoryExcel2Pdf")]
        [Description("KFXParameterPaperOrientation")]
        [KFXParameter("PaperOrientation", Default = -1)]
        public int PaperOrientation
        {
            get
            {
                return this.paperOrientation;
            }

            set
            {
                this.paperOrientation = value;
            }
        }


        /// <summary>
        /// The paper size is a string, unlike the int page sizes of the Text2Pdf and Html2Pdf
        /// sections.
        /// </summary>
        [Category("KFXParameterCategoryExcel2Pdf")]
        [Description("KFXParameterPaperSize")]
        [KFXParameter("PaperSize", Default = "Default")]
        public string PaperSize
        {
            get
            {
                return this.paperSize;
            }

            set
            {
                this.paperSize = value;
            }
        }

        /// <summary>
        /// ConvertSheets is a string taken as is, with no parsing of sheet names or ranges here.
        /// </summary>
        [Category("KFXParameterCategoryExcel2Pdf")]
        [Description("KFXParameterConvertSheets")]
        [KFXParameter("ConvertSheets", Default = "All")]
        public string ConvertSheets
        {
            get
            {
                return this.convertSheets;
            }

            set
            {
                this.convertSheets = value;
            }
        }

        /// <summary>
        /// This flag and the four Excel margins below are copied independently of each other.
        /// </summary>
        [Category("KFXParameterCategoryExcel2Pdf")]
        [Description("KFXParameterEnableMargin")]
        [KFXParameter("EnableMargin", Default = false)]
        public bool ExcelToPdfEnableMargin
        {
            get
            {
                return this.excelToPdfEnableMargin;
            }

            set
            {
                this.excelToPdfEnableMargin = value;
            }
        }

        /// <summary>
        /// Excel To Pdf margin
        /// </summary>
        [Category("KFXParameterCategoryExcel2Pdf")]
        [Description("KFXParameterBottomMargin")]
        [KFXParameter("BottomMargin", Default = 1)]
        public decimal ExcelToPdfBottomMargin
        {
            // The Excel margins start at 1, and there is no check that they stay within a page.
            get
            {
                return this.excelToPdfBottomMargin;
            }

            set
            {
                this.excelToPdfBottomMargin = value;
            }
        }

        /// <summary>
        /// Excel To Pdf margin
        /// </summary>
        [Category("KFXParameterCategoryExcel2Pdf")]
        [Description("KFXParameterLeftMargin")]
        [KFXParameter("LeftMargin", Default = 1)]
        public decimal ExcelToPdfLeftMargin
        {
            get
            {
                return this.excelToPdfLeftMargin;
            }

            set
            {
                this.excelToPdfLeftMargin = value;
            }
        }

        /// <summary>
        /// Excel To Pdf margin
        /// </summary>
        [Category("KFXParameterCategoryExcel2Pdf")]
        [Description("KFXParameterRightMargin")]
        [KFXParameter("RightMargin", Default = 1)]
        public decimal ExcelTopdfRightMargin
        {
            get
            {
                return this.excelTopdfRightMargin;
            }

            set
            {
                this.excelTopdfRightMargin = value;
            }
        }

        /// <summary>
        /// Excel To Pdf margin
        /// </summary>
        [Category("KFXParameterCategoryExcel2Pdf")]
        [Description("KFXParameterTopMargin")]
        [KFXParameter("TopMargin", Default = 1)]
        public decimal ExcelToPdfTopMargin
        {
            get
            {
                return this.excelToPdfTopMargin;
            }

            set
            {
                this.excelToPdfTopMargin = value;
            }
        }

        /// <summary>
        /// This value is copied to EXCEL2PDF.PrintArea as a free string.
        /// </summary>
        [Category("KFXParameterCategoryExcel2Pdf")]
        [Description("KFXParameterPrintArea")]
        [KFXParameter("PrintArea", Default = "Inherit")]
        public string PrintArea
        {
            get
            {
                return this.printArea;
            }

            set
            {
                this.printArea = value;
            }
        }

        /// <summary>
        /// This value is written only to EXCEL2PDF.EnableAutoFitColumns.
        /// </summary>
        [Category("KFXParameterCategoryExcel2Pdf")]
        [Description("KFXParameterEnableAutoFitColumns")]
        [KFXParameter("EnableAutoFitColumns", Default = false)]
        public bool EnableAutoFitColumns
        {
            get
            {
                return this.enableAutoFitColumns;
            }

            set
            {
                this.enableAutoFitColumns = value;
            }
        }

        /// <summary>
        /// This value is written only to EXCEL2PDF.IncludeSheetName.
        /// </summary>
        [Category("KFXParameterCategoryExcel2Pdf")]
        [Description("KFXParameterIncludeSheetName")]
        [KFXParameter("IncludeSheetName", Default = false)]
        public bool IncludeSheetName
        {
            get
            {
                return this.includeSheetName;
            }

            set
            {
                this.includeSheetName = value;
            }
        }


        /// <summary>
        /// This flag maps to HTML2PDF.EnableMargin and is separate from the EML, Excel and MHT
        /// margin flags.
        /// </summary>
        [Category("KFXParameterCategoryHtml2Pdf")]
        [Description("KFXParameterEnableMargin")]
        [KFXParameter("EnableMargin", Default = false)]
        public bool HtmlToPdfEnableMargin
        {
            get
            {
                return this.htmlToPdfEnableMargin;
            }

            set
            {
                this.htmlToPdfEnableMargin = value;
            }
        }

        /// <summary>
        /// Html To Pdf margin
        /// </summary>
        [Category("KFXParameterCategoryHtml2Pdf")]
        [Description("KFXParameterLeftMargin")]
        [KFXParameter("LeftMargin", Default = 0.3528)]
        public Decimal HtmlToPdfLeftMargin
        {
            // The HTML margins use the Decimal spelling, which is the same type as the decimal
            // used by the other groups.
            get
            {
                return this.htmlToPdfLeftMargin;
            }

            set
            {
                this.htmlToPdfLeftMargin = value;
            }
        }

        /// <summary>
        /// Html To Pdf margin
        /// </summary>
        [Category("KFXParameterCategoryHtml2Pdf")]
        [Description("KFXParameterRightMargin")]
        [KFXParameter("RightMargin", Default = 0.3528)]
        public Decimal HtmlToPdfRightMargin
        {
            get
            {
                return this.htmlToPdfRightMargin;
            }

            set
            {
                this.htmlToPdfRightMargin = value;
            }
        }

        /// <summary>
        /// Html To Pdf margin
        /// </summary>
        [Category("KFXParameterCategoryHtml2Pdf")]
        [Description("KFXParameterTopMargin")]
        [KFXParameter("TopMargin", Default = 2.54)]
        public Decimal HtmlToPdfTopMargin
        {
            // The HTML top and bottom margins start at 2.54, which differs from the 0.3528 start
            // of the left and right margins.
            get
            {
                return this.htmlToPdfTopMargin;
            }

            set
            {
                this.htmlToPdfTopMargin = value;
            }
        }

        /// <summary>
        /// Html To Pdf margin
        /// </summary>
        [Category("KFXParameterCategoryHtml2Pdf")]
        [Description("KFXParameterBottomMargin")]
        [KFXParameter("BottomMargin", Default = 2.54)]
        public Decimal HtmlToPdfBottomMargin
        {
            get
            {
                return this.htmlToPdfBottomMargin;
            }

            set
            {
                this.htmlToPdfBottomMargin = value;
            }
        }

        /// <summary>
        /// This value maps to HTML2PDF.ResizeLargeImages and starts at 0, independent of the EML
        /// value of 2.
        /// </summary>
        [Category("KFXParameterCategoryHtml2Pdf")]
        [Description("KFXParameterResizeLargeImages")]
        [KFXParameter("ResizeLargeImages", Default = 0)]
        public int HtmlToPdfResizeLargeImages
        {
            get
            {
                return this.htmlToPdfResizeLargeImages;
            }

            set
            {
                this.htmlToPdfResizeLargeImages = value;
            }
        }

        /// <summary>
        /// This value is stored as an int percentage, copied unchanged and with no range enforced.
        /// </summary>
        [Category("KFXParameterCategoryHtml2Pdf")]
        [Description("KFXParameterResizeScaleFactorPercent")]
        [KFXParameter("ResizeScaleFactorPercent", Default = 100)]
        public int ResizeScaleFactorPercent
        {
            get
            {
                return this.resizeScaleFactorPercent;
            }

            set
            {
                this.resizeScaleFactorPercent = value;
            }
        }

        /// <summary>
        /// This value is written to HTML2PDF.FixedColumnWidths.
        /// </summary>
        [Category("KFXParameterCategoryHtml2Pdf")]
        [Description("KFXParameterFixedColumnWidths")]
        [KFXParameter("FixedColumnWidths", Default = false)]
        public bool HtmlToPdfFixedColumnWidths
        {
            get
            {
                return this.htmlToPdfFixedColumnWidths;
            }

            set
            {
                this.htmlToPdfFixedColumnWidths = value;
            }
        }

        /// <summary>
        /// This value is written to HTML2PDF.FitTableWidthToPage.
        /// </summary>
        [Category("KFXParameterCategoryHtml2Pdf")]
        [Description("KFXParameterFitTableWidthToPage")]
        [KFXParameter("FitTableWidthToPage", Default = true)]
        public bool HtmlToPdfFitTableWidthToPage
        {
            get
            {
                return this.htmlToPdfFitTableWidthToPage;
            }

            set
            {
                this.htmlToPdfFitTableWidthToPage = value;
            }
        }

        /// <summary>
        /// This value is written to HTML2PDF.RemoveRedundantObjects.
        /// </summary>
        [Category("KFXParameterCategoryHtml2Pdf")]
        [Description("KFXParameterRemoveRedundantObjects")]
        [KFXParameter("RemoveRedundantObjects", Default = false)]
        public bool HtmlToPdfRemoveRedundantObjects
        {
            get
            {
                return this.htmlToPdfRemoveRedundantObjects;
            }

            set
            {
                this.htmlToPdfRemoveRedundantObjects = value;
            }
        }

        /// <summary>
        /// This value is written to HTML2PDF.FitTablesToWindow.
        /// </summary>
        [Category("KFXParameterCategoryHtml2Pdf")]
        [Description("KFXParameterFitTablesToWindow")]
        [KFXParameter("FitTablesToWindow", Default = false)]
        public bool HtmlToPdfFitTablesToWindow
        {
            get
            {
                return this.htmlToPdfFitTablesToWindow;
            }

            set
            {
                this.htmlToPdfFitTablesToWindow = value;
            }
        }

        /// <summary>
        /// This value is written only to HTML2PDF.EnableTableLayout.
        /// </summary>
        [Category("KFXParameterCategoryHtml2Pdf")]
        [Description("KFXParameterEnableTableLayout")]
        [KFXParameter("EnableTableLayout", Default = true)]
        public bool EnableTableLayout
        {
            get
            {
                return this.enableTableLayout;
            }

            set
            {
                this.enableTableLayout = value;
            }
        }

        /// <summary>
        /// The unprefixed PageSize is the HTML page size. The Text2Pdf one is TextToPdfPageSize.
        /// </summary>
        [Category("KFXParameterCategoryHtml2Pdf")]
        [Description("KFXParameterPageSize")]
        [KFXParameter("PageSize", Default = 0)]
        public int PageSize
        {
            get
            {
                return this.pageSize;
            }

            set
            {
                this.pageSize = value;
            }
        }

        /// <summary>
        /// The getter and setter use the field pageOrienation, so renaming that field must update
        /// both accessors.
        /// </summary>
        [Category("KFXParameterCategoryHtml2Pdf")]
        [Description("KFXParameterPageOrientation")]
        [KFXParameter("PageOrientation", Default = 0)]
        public int PageOrientation
        {
            get
            {
                return this.pageOrienation;
            }

            set
            {
                this.pageOrienation = value;
            }
        }

        /// <summary>
        /// ConvertToXSDObject reads this value through its backing field, while the details
        /// constructor sets it through the property.
        /// </summary>
        [Category("KFXParameterCategoryHtml2Pdf")]
        [Description("KFXParameterProcessHTMLTable")]
        [KFXParameter("ProcessHTMLTable", Default = false)]
        public bool ProcessHTMLTable
        {
            get
            {
                return this.processHTMLTable;
            }

            set
            {
                this.processHTMLTable = value;
            }
        }


        /// <summary>
        /// This value maps to MHT2PDF.EnableMargin.
        /// </summary>
        [Category("KFXParameterCategoryMht2Pdf")]
        [Description("KFXParameterEnableMargin")]
        [KFXParameter("EnableMargin", Default = false)]
        public bool MhtToPdfEnableMargin
        {
            get
            {
                return this.mhtToPdfEnableMargin;
            }

            set
            {
                this.mhtToPdfEnableMargin = value;
            }
        }

        /// <summary>
        /// Mht To Pdf margin
        /// </summary>
        [Category("KFXParameterCategoryMht2Pdf")]
        [Description("KFXParameterLeftMargin")]
        [KFXParameter("LeftMargin", Default = 3.175)]
        public decimal MhtToPdfLeftMargin
        {
            // The MHT margins start from the same numbers as the EML margins but are never copied
            // from them.
            get
            {
                return this.mhtToPdfLeftMargin;
            }

            set
            {
                this.mhtToPdfLeftMargin = value;
            }
        }

        /// <summary>
        /// Mht To Pdf margin
        /// </summary>
        [Category("KFXParameterCategoryMht2Pdf")]
        [Description("KFXParameterRightMargin")]
        [KFXParameter("RightMargin", Default = 3.175)]
        public decimal MhtToPdfRightMargin
        {
            get
            {
                return this.mhtToPdfRightMargin;
            }

            set
            {
                this.mhtToPdfRightMargin = value;
            }
        }

        /// <summary>
        /// Mht To Pdf margin
        /// </summary>
        [Category("KFXParameterCategoryMht2Pdf")]
        [Description("KFXParameterTopMargin")]
        [KFXParameter("TopMargin", Default = 2.54)]
        public decimal MhtToPdfTopMargin
        {
            get
            {
                return this.mhtToPdfTopMargin;
            }

            set
            {
                this.mhtToPdfTopMargin = value;
            }
        }

        /// <summary>
        /// Mht To Pdf margin
        /// </summary>
        [Category("KFXParameterCategoryMht2Pdf")]
        [Description("KFXParameterBottomMargin")]
        [KFXParameter("BottomMargin", Default = 2.54)]
        public decimal MhtToPdfBottomMargin
        {
            // The backing field for this property is mhtToPdfbottomMargin, with a lowercase "b".
            get
            {
                return this.mhtToPdfbottomMargin;
            }

            set
            {
                this.mhtToPdfbottomMargin = value;
            }
        }

        /// <summary>
        /// The getter and setter use the lowercase-named field mhtToPdfremoveRedundantObjects.
        /// </summary>
        [Category("KFXParameterCategoryMht2Pdf")]
        [Description("KFXParameterRemoveRedundantObjects")]
        [KFXParameter("RemoveRedundantObjects", Default = false)]
        public bool MhtToPdfRemoveRedundantObjects
        {
            get
            {
                return this.mhtToPdfremoveRedundantObjects;
            }

            set
            {
                this.mhtToPdfremoveRedundantObjects = value;
            }
        }

        /// <summary>
        /// The getter and setter use the lowercase-named field mhtToPdffitTablesToWindow.
        /// </summary>
        [Category("KFXParameterCategoryMht2Pdf")]
        [Description("KFXParameterFitTablesToWindow")]
        [KFXParameter("FitTablesToWindow", Default = false)]
        public bool MhtToPdfFitTablesToWindow
        {
            get
            {
                return this.mhtToPdffitTablesToWindow;
            }

            set
            {
                this.mhtToPdffitTablesToWindow = value;
            }
        }

        /// <summary>
        /// This is the only property in its category, and it maps to
        /// EXTERNALRESOURCELOADING.LoadExternalResources.
        /// </summary>
        [Category("KFXParameterCategoryExternalResourceLoading")]
        [Description("KFXParameterLoadExternalResources")]
        [KFXParameter("LoadExternalResources", Default = true)]
        public bool LoadExternalResources
        {
            get
            {
                return this.loadExternalResources;
            }

            set
            {
                this.loadExternalResources = value;
            }
        }

        /// <summary>
        /// The int is copied unchanged to PDF2PDFA.AllowedErrors; no bounds are applied here.
        /// </summary>
        [Category("KFXParameterCategoryPdf2PdfA")]
        [Description("KFXParameterAllowedErrors")]
        [KFXParameter("AllowedErrors", Default = 128)]
        public int AllowedErrors
        {
            get
            {
                return this.allowedErrors;
            }

            set
            {
                this.allowedErrors = value;
            }
        }

        /// <summary>
        /// This value is written to PDF2PDFA.AllowDowngrade.
        /// </summary>
        [Category("KFXParameterCategoryPdf2PdfA")]
        [Description("KFXParameterAllowDowngrade")]
        [KFXParameter("AllowDowngrade", Default = true)]
        public bool AllowDowngrade
        {
            get
            {
                return this.allowDowngrade;
            }

            set
            {
                this.allowDowngrade = value;
            }
        }

        /// <summary>
        /// This value is written to DOC2HTML.EmbedFonts.
        /// </summary>
        [Category("KFXParameterCategoryDoc2Html")]
        [Description("KFXParameterEmbedFonts")]
        [KFXParameter("EmbedFonts", Default = false)]
        public bool EmbedFonts
        {
            get
            {
                return this.embedFonts;
            }

            set
            {
                this.embedFonts = value;
            }
        }

        /// <summary>
        /// This value is written to DOC2HTML.EmbedImages.
        /// </summary>
        [Category("KFXParameterCategoryDoc2Html")]
        [Description("KFXParameterEmbedImages")]
        [KFXParameter("EmbedImages", Default = false)]
        public bool EmbedImages
        {
            get
            {
                return this.embedImages;
            }

            set
            {
                this.embedImages = value;
            }
        }

        /// <summary>
        /// This value is written to DOC2HTML.OriginalImageUrls.
        /// </summary>
        [Category("KFXParameterCategoryDoc2Html")]
        [Description("KFXParameterOriginalImageUrls")]
        [KFXParameter("OriginalImageUrls", Default = false)]
        public bool OriginalImageUrls
        {
            get
            {
                return this.originalImageUrls;
            }

            set
            {
                this.originalImageUrls = value;
            }
        }

        /// <summary>
        /// This value is written to DOC2PDF.AcceptAllRevisions.
        /// </summary>
        [Category("KFXParameterCategoryDoc2Pdf")]
        [Description("KFXParameterAcceptAllRevisions")]
        [KFXParameter("AcceptAllRevisions", Default = false)]
        public bool AcceptAllRevisions
        {
            get
            {
                return this.acceptAllRevisions;
            }

            set
            {
                this.acceptAllRevisions = value;
            }
        }

        /// <summary>
        /// This value is written to DOC2PDF.RemoveComments.
        /// </summary>
        [Category("KFXParameterCategoryDoc2Pdf")]
        [Description("KFXParameterRemoveComments")]
        [KFXParameter("RemoveComments", Default = false)]
        public bool RemoveComments
        {
            get
            {
                return this.removeComments;
            }

            set
            {
                this.removeComments = value;
            }
        }

        /// <summary>
        /// The three KFXCondition attributes below name this property by the string
        /// "ExtractHiddenText". A rename here would not be caught by the compiler and would leave
        /// those conditions pointing at nothing.
        /// </summary>
        [Category("KFXParameterCategoryDoc2Pdf")]
        [Description("KFXParameterExtractHiddenText")]
        [KFXParameter("ExtractHiddenText", Default = false)]
        public bool ExtractHiddenText
        {
            get
            {
                return this.extractHiddenText;
            }

            set
            {
                this.extractHiddenText = value;
            }
        }

        /// <summary>
        /// The condition attribute names ExtractHiddenText, the operator EQU and the value true.
        /// The stored flag itself is kept and copied even while ExtractHiddenText is false.
        /// </summary>
        [Category("KFXParameterCategoryDoc2Pdf")]
        [Description("KFXParameterMakeHiddenTextBold")]
        [KFXParameter("MakeHiddenTextBold", Default = false)]
        [KFXCondition("ExtractHiddenText", KFXPropertyOperator.EQU, true)]
        public bool MakeHiddenTextBold
        {
            get
            {
                return this.makeHiddenTextBold;
            }

            set
            {
                this.makeHiddenTextBold = value;
            }
        }

        /// <summary>
        /// This carries the same condition as MakeHiddenTextBold, and the details constructor loads
        /// it through its field.
        /// </summary>
        [Category("KFXParameterCategoryDoc2Pdf")]
        [Description("KFXParameterItalicizeHiddenText")]
        [KFXParameter("ItalicizeHiddenText", Default = false)]
        [KFXCondition("ExtractHiddenText", KFXPropertyOperator.EQU, true)]
        public bool ItalicizeHiddenText
        {
            get
            {
                return this.italicizeHiddenText;
            }

            set
            {
                this.italicizeHiddenText = value;
            }
        }

        /// <summary>
        /// This is the third property conditioned on ExtractHiddenText, and it is copied
        /// unconditionally in both directions.
        /// </summary>
        [Category("KFXParameterCategoryDoc2Pdf")]
        [Description("KFXParameterUnderlineHiddenText")]
        [KFXParameter("UnderlineHiddenText", Default = false)]
        [KFXCondition("ExtractHiddenText", KFXPropertyOperator.EQU, true)]
        public bool UnderlineHiddenText
        {
            get
            {
                return this.underlineHiddenText;
            }

            set
            {
                this.underlineHiddenText = value;
            }
        }

        /// <summary>
        /// This value is written to FLATTENXFA.TryFlatteningXFAWithoutALC.
        /// </summary>
        [Category("KFXParameterCategoryFlattenXfa")]
        [Description("KFXParameterTryFlatteningXFAWithoutALC")]
        [KFXParameter("TryFlatteningXFAWithoutALC", Default = false)]
        public bool TryFlatteningXFAWithoutALC
        {
            get
            {
                return this.tryFlatteningXFAWithoutALC;
            }

            set
            {
                this.tryFlatteningXFAWithoutALC = value;
            }
        }

        /// <summary>
        /// This value is written to FLATTENXFA.RemovePDFSecurity.
        /// </summary>
        [Category("KFXParameterCategoryFlattenXfa")]
        [Description("KFXParameterRemovePDFSecurity")]
        [KFXParameter("RemovePDFSecurity", Default = false)]
        public bool RemovePDFSecurity
        {
            get
            {
                return this.removePDFSecurity;
            }

            set
            {
                this.removePDFSecurity = value;
            }
        }

        /// <summary>
        /// This value is written to FLATTENXFA.RetainPDFFormState.
        /// </summary>
        [Category("KFXParameterCategoryFlattenXfa")]
        [Description("KFXParameterRetainPDFFormState")]
        [KFXParameter("RetainPDFFormState", Default = false)]
        public bool RetainPDFFormState
        {
            get
            {
                return this.retainPDFFormState;
            }

            set
            {
                this.retainPDFFormState = value;
            }
        }

        /// <summary>
        /// This is the only property in the Any2Pdf category.
        /// </summary>
        [Category("KFXParameterCategoryAny2Pdf")]
        [Description("KFXParameterFallBackToPDF")]
        [KFXParameter("FallBackToPDF", Default = false)]
        public bool FallBackToPDF
        {
            get
            {
                return this.fallBackToPDF;
            }

            set
            {
                this.fallBackToPDF = value;
            }
        }


        /// <summary>
        /// The four SKIPCONVERSION flags are independent booleans, with no rule here linking one to
        /// another.
        /// </summary>
        [Category("KFXParameterCategorySkipConversion")]
        [Description("KFXParameterInputPDFisaValidPDFA")]
        [KFXParameter("InputPDFisaValidPDFA", Default = false)]
        public bool InputPDFisaValidPDFA
        {
            get
            {
                return this.inputPDFisaValidPDFA;
            }

            set
            {
                this.inputPDFisaValidPDFA = value;
            }
        }

        /// <summary>
        /// This value is written to SKIPCONVERSION.InputPDFhasAttachments.
        /// </summary>
        [Category("KFXParameterCategorySkipConversion")]
        [Description("KFXParameterInputPDFhasAttachments")]
        [KFXParameter("InputPDFhasAttachments", Default = false)]
        public bool InputPDFhasAttachments
        {
            get
            {
                return this.inputPDFhasAttachments;
            }

            set
            {
                this.inputPDFhasAttachments = value;
            }
        }

        /// <summary>
        /// This value is written to SKIPCONVERSION.InputPDFisSigned.
        /// </summary>
        [Category("KFXParameterCategorySkipConversion")]
        [Description("KFXParameterInputPDFisSigned")]
        [KFXParameter("InputPDFisSigned", Default = false)]
        public bool InputPDFisSigned
        {
            get
            {
                return this.inputPDFisSigned;
            }

            set
            {
                this.inputPDFisSigned = value;
            }
        }

        /// <summary>
        /// This value is written to SKIPCONVERSION.InputPDFhasUnknownFonts.
        /// </summary>
        [Category("KFXParameterCategorySkipConversion")]
        [Description("KFXParameterInputPDFhasUnknownFonts")]
        [KFXParameter("InputPDFhasUnknownFonts", Default = false)]
        public bool InputPDFhasUnknownFonts
        {
            get
            {
                return this.inputPDFhasUnknownFonts;
            }

            set
            {
                this.inputPDFhasUnknownFonts = value;
            }
        }

        /// <summary>
        /// This value is written to PDFCONCATENATION.EnableBookmarks.
        /// </summary>
        [Category("KFXParameterCategoryPdfConcatenation")]
        [Description("KFXParameterEnableBookmarks")]
        [KFXParameter("EnableBookmarks", Default = false)]
        public bool EnableBookmarks
        {
            get
            {
                return this.enableBookmarks;
            }

            set
            {
                this.enableBookmarks = value;
            }
        }

        /// <summary>
        /// This is the last property mapped by both ConvertToXSDObject and the details constructor,
        /// and it is written to PDFCONCATENATION.EnablePageNumber.
        /// </summary>
        [Category("KFXParameterCategoryPdfConcatenation")]
        [Description("KFXParameterEnablePageNumber")]
        [KFXParameter("EnablePageNumber", Default = false)]
        public bool EnablePageNumber
        {
            get
            {
                return this.enablePageNumber;
            }

            set
            {
                this.enablePageNumber = value;
            }
        }
    }
}
