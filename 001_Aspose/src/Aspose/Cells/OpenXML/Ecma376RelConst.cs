/*
 * Holds relationship type URIs as internal const strings, loosely grouped by the kind of part they
 * point to, from document properties and sheets through drawings, pivots, external links,
 * revisions, slicers and rich data to diagrams. The class has no methods or state. Each value is
 * an exact string, so a lookup or comparison against a type read from a package has to match it
 * character for character, including case and the year segment. Most values sit under the standard
 * officeDocument/2006/relationships tree, and the rest are extension URIs on the other schema host
 * that carry their own year, and sometimes month, in the path.
 */
namespace Aspose.Cells.OpenXML
{
    class Ecma376RelConst
    {
        /// <summary>
        /// AppProps and CustProps sit under officeDocument/2006, while CoreProps sits under
        /// package/2006/relationships/metadata, so the three cannot be built from one shared
        /// prefix.
        /// </summary>
        internal const string AppProps = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/extended-properties";
        internal const string CoreProps = "http://schemas.openxmlformats.org/package/2006/relationships/metadata/core-properties";
        internal const string CustProps = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/custom-properties";
        internal const string OfficeDocument = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument";
        internal const string SharedStrings = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/sharedStrings";
        internal const string Styles = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/styles";
        /// <summary>
        /// Of the five sheet types here, only the two macro sheet types are extension URIs with a
        /// 2006 path; worksheet, chartsheet and dialogsheet share the standard prefix.
        /// </summary>
        internal const string Worksheet = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet";
        internal const string Chartsheet = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/chartsheet";
        internal const string Dialogsheet = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/dialogsheet";
        internal const string XlIntlMacrosheet = "http://schemas.microsoft.com/office/2006/relationships/xlIntlMacrosheet";
        internal const string XlMacrosheet = "http://schemas.microsoft.com/office/2006/relationships/xlMacrosheet";
        /// <summary>
        /// ThemeOverride differs from Theme only by the Override suffix, so a StartsWith test on
        /// Theme would also accept it, and only exact equality keeps the two apart.
        /// </summary>
        internal const string Theme = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/theme";
        internal const string ThemeOverride = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/themeOverride";
        internal const string Drawing = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/drawing";
        internal const string PrinterSettings = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/printerSettings";
        /// <summary>
        /// WebExtensionTaskPanes and WebExtension share the 2011 extension path and differ only in
        /// the trailing taskpanes, which matters in the same way for any prefix test.
        /// </summary>
        internal const string WebExtensionTaskPanes = "http://schemas.microsoft.com/office/2011/relationships/webextensiontaskpanes";
        internal const string Person = "http://schemas.microsoft.com/office/2017/10/relationships/person";
        internal const string CalcChain = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/calcChain";
        internal const string WebExtension = "http://schemas.microsoft.com/office/2011/relationships/webextension";
        /// <summary>
        /// This value has no year and no relationships segment, and its host belongs to neither of
        /// the two schema trees used by the other members.
        /// </summary>
        internal const string JsaProject = "http://schemas.onlyoffice.com/jsaProject";
        /// <summary>
        /// The last segment is capitalised, as is FeaturePropertyBag further down, so an ordinal
        /// comparison will not match a lower-case spelling of either.
        /// </summary>
        internal const string PythonProject = "http://schemas.microsoft.com/office/2023/09/relationships/Python";
        internal const string Classificationlabels = "http://schemas.microsoft.com/office/2020/02/relationships/classificationlabels";

        /// <summary>
        /// The three VBA types share the vbaProject stem, but the agile signature type moves from
        /// the 2006 to the 2014 path, so it cannot be formed by appending to
        /// RelType_VbaProjectSignature.
        /// </summary>
        internal const string RelType_VbaProject = "http://schemas.microsoft.com/office/2006/relationships/vbaProject";
        internal const string RelType_VbaProjectSignature = "http://schemas.microsoft.com/office/2006/relationships/vbaProjectSignature";
        internal const string RelType_VbaProjectSignatureAgile = "http://schemas.microsoft.com/office/2014/relationships/vbaProjectSignatureAgile";
        internal const string Hyperlink = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/hyperlink";
        internal const string Image = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/image";
        internal const string Hdphoto = "http://schemas.microsoft.com/office/2007/relationships/hdphoto";
        internal const string Model3D = "http://schemas.microsoft.com/office/2017/06/relationships/model3d";
        internal const string VmlDrawing = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/vmlDrawing";
        /// <summary>
        /// Chart is the only one of the four chart types in the standard tree; chart style and
        /// color style use the 2011 extension path and ChartEx the 2014 one.
        /// </summary>
        internal const string Chart = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/chart";
        internal const string RelType_ChartStyle = "http://schemas.microsoft.com/office/2011/relationships/chartStyle";
        internal const string RelType_ChartColorStyle = "http://schemas.microsoft.com/office/2011/relationships/chartColorStyle";
        internal const string ChartEx = "http://schemas.microsoft.com/office/2014/relationships/chartEx";

        internal const string Comments = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/comments";
        internal const string ThreadedComment = "http://schemas.microsoft.com/office/2017/10/relationships/threadedComment";
        internal const string PivotCacheDefinition = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/pivotCacheDefinition";
        internal const string RelType_PowerPivotData = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/powerPivotData";
        internal const string RelType_SheetMetadata = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/sheetMetadata";

        /// <summary>
        /// PivotCacheDefinition above and PivotCacheRecords here both begin with pivotCache after
        /// the shared prefix, so only the full string tells them apart.
        /// </summary>
        internal const string PivotTable = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/pivotTable";
        internal const string PivotCacheRecords = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/pivotCacheRecords";
        internal const string ExternalLink = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/externalLink";
        /// <summary>
        /// ExternalLinkLongPath moves to the 2019/04 extension path, and the four
        /// xlExternalLinkPath types share one stem and differ only in the last segment: xlLibrary,
        /// xlStartup, xlAlternateStartup or xlPathMissing.
        /// </summary>
        internal const string ExternalLinkPath = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/externalLinkPath";
        internal const string ExternalLinkLongPath = "http://schemas.microsoft.com/office/2019/04/relationships/externalLinkLongPath";
        internal const string RelType_ExternalLinkPathXlLibrary = "http://schemas.microsoft.com/office/2006/relationships/xlExternalLinkPath/xlLibrary";
        internal const string RelType_ExternalLinkPathXlStartup = "http://schemas.microsoft.com/office/2006/relationships/xlExternalLinkPath/xlStartup";
        internal const string RelType_ExternalLinkPathXlAltStartup = "http://schemas.microsoft.com/office/2006/relationships/xlExternalLinkPath/xlAlternateStartup";
        internal const string RelType_ExternalLinkPathXlPathMissing = "http://schemas.microsoft.com/office/2006/relationships/xlExternalLinkPath/xlPathMissing";
        internal const string OleObject = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/oleObject";
        internal const string Package = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/package";
        /// <summary>
        /// RelType_Control is in the standard tree, while its companion RelType_ControlBinary is a
        /// 2006 extension type ending in activeXControlBinary.
        /// </summary>
        internal const string RelType_Control = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/control";
        internal const string RelType_ControlBinary = "http://schemas.microsoft.com/office/2006/relationships/activeXControlBinary";

        internal const string ChartUserShapes = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/chartUserShapes";

        /// <summary>
        /// CustomXml and CustomXmlProps differ only by the Props suffix, and
        /// RelType_CustomProperty, ending in the singular customProperty, is a different string
        /// from CustProps, which ends in custom-properties.
        /// </summary>
        internal const string Table = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/table";
        internal const string Connections = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/connections";
        internal const string RelType_UIUserCustom = "http://schemas.microsoft.com/office/2006/relationships/ui/userCustomization";
        internal const string RelType_CustomProperty = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/customProperty";
        internal const string CustomXml = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/customXml";
        internal const string CustomXmlProps = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/customXmlProps";

        // Revision
        internal const string Usernames = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/usernames";
        /// <summary>
        /// The usernames value is all lower case, while ContentType_UserNames in OOXMLContentType
        /// spells userNames, so one cannot be derived from the other by changing the prefix alone.
        /// </summary>
        internal const string RevisionHeaders = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/revisionHeaders";
        internal const string RevisionLog = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/revisionLog";
        /// <summary>
        /// Slicer cache and slicer each come in two forms, a standard-tree type and a 2007
        /// extension type with the MS suffix (RelType_SlicerMS sits a few lines below); a test
        /// against one form will not match the other.
        /// </summary>
        internal const string RelType_SlicerCache = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/slicerCache";
        internal const string RelType_SlicerCacheMS = "http://schemas.microsoft.com/office/2007/relationships/slicerCache";
        internal const string RelType_Slicer = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/slicer";

        /// <summary>
        /// The relationship type for a Control Properties part.
        /// </summary>
        internal const string RelType_CtrlProp = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/ctrlProp";
        internal const string RelType_SlicerMS = "http://schemas.microsoft.com/office/2007/relationships/slicer";


        /// <summary>
        /// A relationship to a digital signature
        /// </summary>
        internal const string RelType_DigitalSignatureOrigin = "http://schemas.openxmlformats.org/package/2006/relationships/digital-signature/origin";

        /// <summary>
        /// The relationship type for a Attached Toolbars part.
        /// </summary>
        internal const string RelType_AttachedToolbars = "http://schemas.microsoft.com/office/2006/relationships/attachedToolbars";
        /// <summary>
        /// The two UI extensibility types differ only in the year segment, 2007 against 2006, so
        /// each must be checked separately to recognise either.
        /// </summary>
        internal const string RelType_UIExtensibility = "http://schemas.microsoft.com/office/2007/relationships/ui/extensibility";
        internal const string RelType_UIExtensibility06 = "http://schemas.microsoft.com/office/2006/relationships/ui/extensibility";
        internal const string QueryTable = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/queryTable";
        /// <summary>
        /// The member name is singular but the value ends in xmlMaps.
        /// </summary>
        internal const string XmlMap = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/xmlMaps";
        internal const string RelType_CustomDataProps = "http://schemas.microsoft.com/office/2007/relationships/customDataProps";
        internal const string RelType_VolatileDependencies = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/volatileDependencies";
        internal const string TableSingleCells = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/tableSingleCells";
        internal const string RelType_Timeline = "http://schemas.microsoft.com/office/2011/relationships/timeline";
        internal const string RelType_TimelineCache = "http://schemas.microsoft.com/office/2011/relationships/timelineCache";
        /// <summary>
        /// Drawing2010Main, RelType_Drawing2010Slicer and RelType_Drawing2012TimeSlicer have no
        /// relationships segment; their values have the shape of drawing namespace URIs rather than
        /// of the other relationship types here.
        /// </summary>
        internal const string Drawing2010Main = "http://schemas.microsoft.com/office/drawing/2010/main";
        internal const string RelType_Drawing2010Slicer = "http://schemas.microsoft.com/office/drawing/2010/slicer";
        internal const string FeaturePropertyBag = "http://schemas.microsoft.com/office/2022/11/relationships/FeaturePropertyBag";
        /// <summary>
        /// Most rich data types use the 2017/06 path and an rd prefix, but RichValueRel uses
        /// 2022/10 with no rd prefix and RdRichValueWebImage uses 2020/07; RdRichValue is a prefix
        /// of RdRichValueStructure and RdRichValueTypes, so only exact equality separates them.
        /// </summary>
        internal const string RdArray = "http://schemas.microsoft.com/office/2017/06/relationships/rdArray";
        internal const string RdRichValueStructure = "http://schemas.microsoft.com/office/2017/06/relationships/rdRichValueStructure";
        internal const string RdRichValue = "http://schemas.microsoft.com/office/2017/06/relationships/rdRichValue";
        internal const string RichValueRel = "http://schemas.microsoft.com/office/2022/10/relationships/richValueRel";
        internal const string RdRichValueTypes = "http://schemas.microsoft.com/office/2017/06/relationships/rdRichValueTypes";
        internal const string RdRichValueWebImage = "http://schemas.microsoft.com/office/2020/07/relationships/rdRichValueWebImage";
        internal const string RdSupportingPropertyBagStructure = "http://schemas.microsoft.com/office/2017/06/relationships/rdSupportingPropertyBagStructure";
        internal const string RdSupportingPropertyBag = "http://schemas.microsoft.com/office/2017/06/relationships/rdSupportingPropertyBag";
        internal const string RichStyles = "http://schemas.microsoft.com/office/2017/06/relationships/richStyles";
        internal const string RelType_Drawing2012TimeSlicer = "http://schemas.microsoft.com/office/drawing/2012/timeslicer";

        /// <summary>
        /// DiagramDrawing alone is a 2007 extension type among the five diagram types, and
        /// DiagramQuickStyle ends in diagramQuickStyle, while ContentType_DiagramStyle in
        /// OOXMLContentType ends in diagramStyle.
        /// </summary>
        internal const string DiagramQuickStyle = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/diagramQuickStyle";
        internal const string DiagramLayout = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/diagramLayout";
        internal const string DiagramData = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/diagramData";
        internal const string DiagramDrawing = "http://schemas.microsoft.com/office/2007/relationships/diagramDrawing";
        internal const string DiagramColors = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/diagramColors";
    }
}
