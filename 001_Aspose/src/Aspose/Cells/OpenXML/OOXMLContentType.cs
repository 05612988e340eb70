/*
 * Holds MIME content-type strings for package parts as internal const fields, with no methods or
 * state. Most XML part types end in +xml, and binary counterparts, named with a Bin or _Xlsb
 * suffix, usually drop that suffix and move to the vnd.ms-excel prefix, so the two forms of one
 * part kind share a stem but never the whole string. Values must be matched as exact text, so the
 * mixed case in several of them, such as pivotCacheDefinition or macroEnabled, is significant.
 */
using System;

namespace Aspose.Cells.OpenXML
{
    class OOXMLContentType
    {
        /// <summary>
        /// Glb is the only value with the model top-level type; ContentType_ModelData further down
        /// is an application type despite its name.
        /// </summary>
        internal const string Glb = "model/gltf.binary";
        /// <summary>
        /// CalcChain and CalcChainBin are the first XML and binary pair: the binary one drops the
        /// spreadsheetml path and the +xml suffix.
        /// </summary>
        internal const string CalcChain = "application/vnd.openxmlformats-officedocument.spreadsheetml.calcChain+xml";
        internal const string CalcChainBin = "application/vnd.ms-excel.calcChain";
        /// <summary>
        /// The five Drs types share the vnd.ms-office.Drs stem with a capital D and differ only in
        /// the part name before +xml.
        /// </summary>
        internal const string DrsConnector = "application/vnd.ms-office.DrsConnector+xml";
        internal const string DrsShape = "application/vnd.ms-office.DrsShape+xml";
        internal const string DrsPicture = "application/vnd.ms-office.DrsPicture+xml";
        internal const string DrsE2oDoc = "application/vnd.ms-office.DrsE2oDoc+xml";
        internal const string DrsDownRev = "application/vnd.ms-office.DrsDownRev+xml";
        internal const string WebExtensionTaskPanes = "application/vnd.ms-office.webextensiontaskpanes+xml";
        internal const string WebExtension = "application/vnd.ms-office.webextension+xml";
        /// <summary>
        /// These values are all lower case, and threadedcomments is plural, while the relationship
        /// type in Ecma376RelConst ends in threadedComment.
        /// </summary>
        internal const string Person = "application/vnd.ms-excel.person+xml";
        internal const string ThreadedComments = "application/vnd.ms-excel.threadedcomments+xml";
        /// <summary>
        /// The rich data types here are lower case throughout, while the relationship types with
        /// the same member names in Ecma376RelConst use camel case, so neither set can be derived
        /// from the other by swapping the prefix.
        /// </summary>
        internal const string RichValueRel = "application/vnd.ms-excel.richvaluerel+xml";
        internal const string RrdRichValueWebImage = "application/vnd.ms-excel.rdrichvaluewebimage+xml";
        internal const string RdRichValue = "application/vnd.ms-excel.rdrichvalue+xml";
        internal const string RdRichValueStructure = "application/vnd.ms-excel.rdrichvaluestructure+xml";
        internal const string RdRichValueTypes = "application/vnd.ms-excel.rdrichvaluetypes+xml";
        internal const string RdArray = "application/vnd.ms-excel.rdarray+xml";
        /// <summary>
        /// The relationships part type sits under openxmlformats-package like ContentType_CoreProps
        /// and the signature types below; ContentType_Xml and ContentType_Binary are generic types
        /// that name no part kind.
        /// </summary>
        internal const string ContentType_Relationships = "application/vnd.openxmlformats-package.relationships+xml";
        internal const string ContentType_Xml = "application/xml";
        internal const string ContentType_Binary = "application/binary";
        /// <summary>
        /// PrinterSettings has no +xml suffix, like ContentType_Vml and the VBA project types.
        /// </summary>
        internal const string ContentType_PrinterSettings = "application/vnd.openxmlformats-officedocument.spreadsheetml.printerSettings";
        /// <summary>
        /// ThemeOverride shares the theme stem but differs before +xml, so the two strings never
        /// compare equal.
        /// </summary>
        internal const string ContentType_Theme = "application/vnd.openxmlformats-officedocument.theme+xml";
        internal const string ContentType_ThemeOverride = "application/vnd.openxmlformats-officedocument.themeOverride+xml";

        internal const string ContentType_Styles = "application/vnd.openxmlformats-officedocument.spreadsheetml.styles+xml";
        /// <summary>
        /// The three macro-enabled workbook types follow the pattern
        /// vnd.ms-excel.kind.macroEnabled.main+xml, where kind is sheet, template or addin, while
        /// the plain workbook and template types use the spreadsheetml.sheet or
        /// spreadsheetml.template path.
        /// </summary>
        internal const string ContentType_WorkbookMacroEnabled = "application/vnd.ms-excel.sheet.macroEnabled.main+xml";
        internal const string ContentType_WorkbookMacroEnabledTemplate = "application/vnd.ms-excel.template.macroEnabled.main+xml";
        internal const string ContentType_WorkbookAddinMacroEnabled = "application/vnd.ms-excel.addin.macroEnabled.main+xml";
        internal const string ContentType_VbaProject = "application/vnd.ms-office.vbaProject";
        internal const string ContentType_Workbook = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml";
        internal const string ContentType_WorkbookTemplate = "application/vnd.openxmlformats-officedocument.spreadsheetml.template.main+xml";
        internal const string ContentType_AppProps = "application/vnd.openxmlformats-officedocument.extended-properties+xml";

        /// <summary>
        /// Worksheet, chartsheet and dialogsheet are in the spreadsheetml tree, while
        /// IntlMacroSheet and ContentType_Macrosheet use vnd.ms-excel and are lower case.
        /// </summary>
        internal const string ContentType_Worksheet = "application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml";
        internal const string ContentType_Chartsheet = "application/vnd.openxmlformats-officedocument.spreadsheetml.chartsheet+xml";
        internal const string IntlMacroSheet = "application/vnd.ms-excel.intlmacrosheet+xml";
        internal const string ContentType_Macrosheet = "application/vnd.ms-excel.macrosheet+xml";
        internal const string ContentType_Dialogsheet = "application/vnd.openxmlformats-officedocument.spreadsheetml.dialogsheet+xml";
        internal const string ContentType_Comments = "application/vnd.openxmlformats-officedocument.spreadsheetml.comments+xml";
        internal const string ContentType_Vml = "application/vnd.openxmlformats-officedocument.vmlDrawing";

        // Drawing and Picture
        internal const string ContentType_Drawing = "application/vnd.openxmlformats-officedocument.drawing+xml";

        // Charts
        internal const string ContentType_DrawingChart = "application/vnd.openxmlformats-officedocument.drawingml.chart+xml";
        /// <summary>
        /// ContentType_DrawingChart is in the drawingml tree, while ChartEx, chart style and chart
        /// colors use vnd.ms-office, and the colors value ends in chartcolorstyle.
        /// </summary>
        internal const string ContentType_DrawingChartEx = "application/vnd.ms-office.chartex+xml";
        internal const string ContentType_DrawingChartStyle = "application/vnd.ms-office.chartstyle+xml";
        internal const string ContentType_DrawingChartColors = "application/vnd.ms-office.chartcolorstyle+xml";

        /// Shared String Table
        internal const string ContentType_SST = "application/vnd.openxmlformats-officedocument.spreadsheetml.sharedStrings+xml";

        // Document properties
        internal const string ContentType_CoreProps = "application/vnd.openxmlformats-package.core-properties+xml";
        /// <summary>
        /// ContentType_CustProps is in the officedocument tree; ContentType_SpreadsheetmlCustProps
        /// further down is a different spreadsheetml.customProperty value without +xml.
        /// </summary>
        internal const string ContentType_CustProps = "application/vnd.openxmlformats-officedocument.custom-properties+xml";

        // PivotTable
        internal const string ContentType_PivotCacheRecords = "application/vnd.openxmlformats-officedocument.spreadsheetml.pivotCacheRecords+xml";
        /// <summary>
        /// The camel case in pivotCacheDefinition, pivotCacheRecords and pivotTable is part of each
        /// value, and the _Xlsb forms below keep it under vnd.ms-excel without +xml.
        /// </summary>
        internal const string ContentType_PivotCacheDef = "application/vnd.openxmlformats-officedocument.spreadsheetml.pivotCacheDefinition+xml";
        internal const string ContentType_PivotTable = "application/vnd.openxmlformats-officedocument.spreadsheetml.pivotTable+xml";
        internal const string RichStyles = "application/vnd.ms-excel.richstyles+xml";
        internal const string RdSupportingPropertyBagStructure = "application/vnd.ms-excel.rdsupportingpropertybagstructure+xml";
        internal const string RdSupportingPropertyBag = "application/vnd.ms-excel.rdsupportingpropertybag+xml";

        internal const string ContentType_PivotCacheDef_Xlsb = "application/vnd.ms-excel.pivotCacheDefinition";
        internal const string ContentType_PivotCacheRecords_Xlsb = "application/vnd.ms-excel.pivotCacheRecords";
        internal const string ContentType_PivotTable_Xlsb = "application/vnd.ms-excel.pivotTable";

        // ActiveX
        internal const string ContentType_ActiveXXml = "application/vnd.ms-office.activeX+xml";

        /// <summary>
        /// Differs from ContentType_ActiveXXml only by the missing +xml, so a StartsWith test with
        /// this value would also match the XML form.
        /// </summary>
        internal const string ContentType_ActiveXBin = "application/vnd.ms-office.activeX";

        // External
        internal const string ContentType_ExternalLink = "application/vnd.openxmlformats-officedocument.spreadsheetml.externalLink+xml";
        internal const string ContentType_ExternalLinkBin = "application/vnd.ms-excel.externalLink";

        /// <summary>
        /// The value is lower case, while the relationship type FeaturePropertyBag capitalises each
        /// word.
        /// </summary>
        internal const string FeaturePropertyBags = "application/vnd.ms-excel.featurepropertybag+xml";

        /// <summary>
        /// PythonProject is under vnd.ms-excel and ClassificationLabels under vnd.ms-office; both
        /// are lower case after the prefix.
        /// </summary>
        internal const string PythonProject = "application/vnd.ms-excel.python+xml";
        internal const string ClassificationLabels = "application/vnd.ms-office.classificationlabels+xml";

        //object
        internal const string ContentType_OleObject = "application/vnd.openxmlformats-officedocument.oleObject";

        // Chart user shapes
        internal const string ContentType_Chartshapes = "application/vnd.openxmlformats-officedocument.drawingml.chartshapes+xml";
        // Table
        internal const string ContentType_Table = "application/vnd.openxmlformats-officedocument.spreadsheetml.table+xml";
        /// <summary>
        /// Table, Connections and QueryTable each have an XML and a Bin form; the Bin forms move to
        /// vnd.ms-excel, keep the camel case of queryTable and drop +xml.
        /// </summary>
        internal const string ContentType_TableBin = "application/vnd.ms-excel.table";
        // Connection
        internal const string ContentType_Connections = "application/vnd.openxmlformats-officedocument.spreadsheetml.connections+xml";
        internal const string ContentType_ConnectionsBin = "application/vnd.ms-excel.connections";
        // Query Table
        internal const string ContentType_QueryTable = "application/vnd.openxmlformats-officedocument.spreadsheetml.queryTable+xml";
        internal const string ContentType_QueryTableBin = "application/vnd.ms-excel.queryTable";

        /// <summary>
        /// The content type for the Vba Project Signature part
        /// </summary>
        internal const string ContentType_VbaProjectSignature = "application/vnd.ms-office.vbaProjectSignature";
        /// <summary>
        /// Differs from ContentType_VbaProjectSignature only by the Agile suffix, and since neither
        /// ends in +xml the shorter one is a prefix of this one.
        /// </summary>
        internal const string ContentType_VbaProjectSignatureAgile = "application/vnd.ms-office.vbaProjectSignatureAgile";

        //Diagram
        internal const string ContentType_DiagramDrawing = "application/vnd.ms-office.drawingml.diagramDrawing+xml";
        /// <summary>
        /// DiagramDrawing is under vnd.ms-office and the other four under the drawingml tree;
        /// ContentType_DiagramStyle ends in diagramStyle, not in the diagramQuickStyle of the
        /// relationship type.
        /// </summary>
        internal const string ContentType_DiagramLayout = "application/vnd.openxmlformats-officedocument.drawingml.diagramLayout+xml";
        internal const string ContentType_DiagramStyle = "application/vnd.openxmlformats-officedocument.drawingml.diagramStyle+xml";
        internal const string ContentType_DiagramData = "application/vnd.openxmlformats-officedocument.drawingml.diagramData+xml";
        internal const string ContentType_DiagramColors = "application/vnd.openxmlformats-officedocument.drawingml.diagramColors+xml";

        internal const string ContentType_SpreadsheetmlCustProps = "application/vnd.openxmlformats-officedocument.spreadsheetml.customProperty";
        /// <summary>
        /// The value spells out customXmlProperties, while the relationship type CustomXmlProps
        /// ends in customXmlProps.
        /// </summary>
        internal const string ContentType_CustomXmlProps = "application/vnd.openxmlformats-officedocument.customXmlProperties+xml";

        /// <summary>
        /// The content type for the Revision Log part of a Workbook
        /// </summary>
        internal const string ContentType_RevisionLog = "application/vnd.openxmlformats-officedocument.spreadsheetml.revisionLog+xml";
        /// <summary>
        /// Each revision part, the log, user names and headers, has an XML type and a Bin type, and
        /// the Bin forms drop +xml and the spreadsheetml path.
        /// </summary>
        internal const string ContentType_RevisionLogBin = "application/vnd.ms-excel.revisionLog";
        /// <summary>
        /// The content type for the User Names part of a Revision Log
        /// </summary>
        internal const string ContentType_UserNames = "application/vnd.openxmlformats-officedocument.spreadsheetml.userNames+xml";
        internal const string ContentType_UserNamesBin = "application/vnd.ms-excel.userNames";
        /// <summary>
        /// The content type for the Revision Headers part of a Revision Log
        /// </summary>
        internal const string ContentType_RevisionHeaders = "application/vnd.openxmlformats-officedocument.spreadsheetml.revisionHeaders+xml";
        internal const string ContentType_RevisionHeadersBin = "application/vnd.ms-excel.revisionHeaders";
        /// <summary>
        /// Slicer types come in three families: vnd.ms-excel with +xml (the MS members),
        /// vnd.ms-excel without +xml (the _Xlsb members) and the spreadsheetml tree further down.
        /// The value ending in slicer is a prefix of all three vnd.ms-excel slicer-cache and slicer
        /// values, so only whole-string comparison separates them.
        /// </summary>
        internal const string ContentType_SlicerCacheMS = "application/vnd.ms-excel.slicerCache+xml";
        internal const string ContentType_SlicerMS = "application/vnd.ms-excel.slicer+xml";
        internal const string ContentType_SlicerCache_Xlsb = "application/vnd.ms-excel.slicerCache";
        internal const string ContentType_Slicer_Xlsb = "application/vnd.ms-excel.slicer";

        internal const string ContentType_TimelineCache = "application/vnd.ms-excel.timelineCache+xml";
        internal const string ContentType_Timeline = "application/vnd.ms-excel.timeline+xml";

        internal const string ContentType_ModelData = "application/vnd.openxmlformats-officedocument.model+data";
        internal const string ContentType_SheetMetadata = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheetMetadata+xml";
        /// <summary>
        /// The value is the lower-case controlproperties under vnd.ms-excel, while the relationship
        /// type RelType_CtrlProp ends in ctrlProp.
        /// </summary>
        internal const string ContentType_CtrlProp = "application/vnd.ms-excel.controlproperties+xml";
        internal const string ContentType_VolatileDependencies = "application/vnd.openxmlformats-officedocument.spreadsheetml.volatileDependencies+xml";

        internal const string ContentType_SlicerCache = "application/vnd.openxmlformats-officedocument.spreadsheetml.slicerCache+xml";
        internal const string ContentType_Slicer = "application/vnd.openxmlformats-officedocument.spreadsheetml.slicer+xml";

        /// <summary>
        /// The two signature types sit under openxmlformats-package like the relationships type,
        /// and only the xmlsignature one ends in +xml.
        /// </summary>
        internal const string ContentType_PackageDigitalSignatureOrigin = "application/vnd.openxmlformats-package.digital-signature-origin";
        internal const string ContentType_PackageDigitalSignatureXmlsignature = "application/vnd.openxmlformats-package.digital-signature-xmlsignature+xml";

        /// <summary>
        /// The content type for the Attached Toolbars part
        /// </summary>
        internal const string ContentType_AttachedToolbars = "application/vnd.ms-excel.attachedToolbars";

        /// <summary>
        /// ContentType_Ink has no vendor prefix, and ContentType_CustomDataProps spells out
        /// customDataProperties.
        /// </summary>
        internal const string ContentType_Ink = "application/inkml+xml";
        internal const string ContentType_CustomDataProps = "application/vnd.ms-excel.customDataProperties+xml";
        /// <summary>
        /// TableSingleCells follows the same XML and Bin pattern as Table: the Bin form moves to
        /// vnd.ms-excel and drops +xml.
        /// </summary>
        internal const string ContentType_TableSingleCells = "application/vnd.openxmlformats-officedocument.spreadsheetml.tableSingleCells+xml";
        internal const string ContentType_TableSingleCellsBin = "application/vnd.ms-excel.tableSingleCells";

    }
}
