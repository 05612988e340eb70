namespace Aspose.Cells.OpenXML
{
    /// <summary>
    /// Base for the relationship-type URIs that change with the naming scheme. Each abstract member
    /// gets its value from a subclass for one scheme, so code holding an AbstractRel uses whatever
    /// form that instance carries. Members with a body here, VmlDrawing and ChartEx, and the static
    /// Is* checks are not virtual. They give the same answer whichever subclass is in use.
    /// </summary>
    abstract class AbstractRel
    {
        /// <summary>
        /// Application Properties relationship type
        /// </summary>
        /// <example><c>"http://schemas.openxmlformats.org/officeDocument/2006/relationships/extended-properties"</c>;</example>
        abstract internal string AppProps { get; }

        /// <summary>
        /// Core Properties relationship type
        /// </summary>
        /// <example><c>"http://schemas.openxmlformats.org/package/2006/relationships/metadata/core-properties"</c>;</example>
        abstract internal string CoreProps { get; }

        /// <summary>
        /// Custom Properties relationship type
        /// </summary>
        /// <example><c>"http://schemas.openxmlformats.org/officeDocument/2006/relationships/custom-properties"</c>;</example>
        abstract internal string CustProps { get; }

        /// <summary>
        /// Official record root relationship type
        /// </summary>
        /// <example><c>"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument"</c>;</example>
        abstract internal string OfficeDocument { get; }

        /// <summary>
        /// Shared strings relationship type
        /// </summary>
        /// <example><c>"http://schemas.openxmlformats.org/officeDocument/2006/relationships/sharedStrings"</c>;</example>
        abstract internal string SharedStrings { get; }

        /// <summary>
        /// Styles relationship type
        /// </summary>
        /// <example><c>"http://schemas.openxmlformats.org/officeDocument/2006/relationships/styles"</c>;</example>
        abstract internal string Styles { get; }

        /// <summary>
        /// A relationship type that object worksheet
        /// </summary>
        /// <example><c>http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet</c></example>
        abstract internal string Worksheet { get; }

        /// <summary>
        /// A relationship type that object chartsheet
        /// </summary>
        /// <example><c>http://schemas.openxmlformats.org/officeDocument/2006/relationships/chartsheet</c></example>
        abstract internal string Chartsheet { get; }

        /// <summary>
        /// A relationship type that object dialogsheet
        /// </summary>
        /// <example><c>http://schemas.openxmlformats.org/officeDocument/2006/relationships/dialogsheet</c></example>
        abstract internal string Dialogsheet { get; }

        /// <summary>
        /// A relationship type that object xlMacrosheet
        /// </summary>
        /// <example><c>http://schemas.microsoft.com/office/2006/relationships/xlMacrosheet</c></example>
        abstract internal string XlMacrosheet { get; }

        /// <summary>
        /// A relationship type that object xlIntlMacrosheet
        /// </summary>
        /// <example><c>http://schemas.microsoft.com/office/2006/relationships/xlIntlMacrosheet</c></example>
        abstract internal string IntlMacrosheet { get; }

        /// <summary>
        /// A relationship type that object theme
        /// </summary>
        /// <example><c>http://schemas.openxmlformats.org/officeDocument/2006/relationships/theme</c></example>
        abstract internal string Theme { get; }

        /// <summary>
        /// A relationship type that object theme override
        /// </summary>
        /// <example><c>"http://schemas.openxmlformats.org/officeDocument/2006/relationships/themeOverride"</c>;</example>
        abstract internal string ThemeOverride { get; }

        /// <summary>
        /// A relationship type that object drawing
        /// </summary>
        /// <example><c>http://schemas.openxmlformats.org/officeDocument/2006/relationships/drawing</c></example>
        abstract internal string Drawing { get; }

        /// <summary>
        /// VmlDrawing
        /// </summary>
        internal string VmlDrawing
        {
            // This getter is neither abstract nor virtual, so no subclass can override it. Every
            // scheme reads and writes this one VML drawing type.
            get
            {
                return "http://schemas.openxmlformats.org/officeDocument/2006/relationships/vmlDrawing";
            }
        }

        /// <summary>
        /// A relationship type that object Printer Settings
        /// </summary>
        /// <example><c>http://schemas.openxmlformats.org/officeDocument/2006/relationships/printerSettings</c></example>
        abstract internal string PrinterSettings { get; }

        /// <summary>
        /// A relationship type that object Table
        /// </summary>
        /// <example><c>http://schemas.openxmlformats.org/officeDocument/2006/relationships/table</c></example>
        abstract internal string Table { get; }

        /// <summary>
        /// A relationship type that object Comments
        /// </summary>
        /// <example><c>http://schemas.openxmlformats.org/officeDocument/2006/relationships/comments</c></example>
        abstract internal string Comments { get; }

        /// <summary>
        /// A relationship type that object External Link
        /// </summary>
        /// <example><c>http://schemas.openxmlformats.org/officeDocument/2006/relationships/externalLink</c></example>
        abstract internal string ExternalLink { get; }

        /// <summary>
        /// A relationship type that object External Link Path
        /// </summary>
        /// <example><c>http://schemas.openxmlformats.org/officeDocument/2006/relationships/externalLinkPath</c></example>
        abstract internal string ExternalLinkPath { get; }

        /// <summary>
        /// A relationship type that object Image
        /// </summary>
        /// <example><c>http://schemas.openxmlformats.org/officeDocument/2006/relationships/image</c></example>
        abstract internal string Image { get; }

        /// <summary>
        /// Calculate Chain relationship type
        /// </summary>
        /// <example><c>http://schemas.openxmlformats.org/officeDocument/2006/relationships/calcChain</c></example>
        abstract internal string CalcChain { get; }

        /// <summary>
        /// Hyper link relationship type
        /// </summary>
        /// <example><c>http://schemas.openxmlformats.org/officeDocument/2006/relationships/hyperlink</c></example>
        abstract internal string Hyperlink { get; }

        /// <summary>
        /// A relationship type that object Chart
        /// </summary>
        /// <example><c>http://schemas.openxmlformats.org/officeDocument/2006/relationships/chart</c></example>
        abstract internal string Chart { get; }

        /// <summary>
        /// Office 2014 chart format
        /// </summary>
        /// <example><c>"http://schemas.microsoft.com/office/2014/relationships/chartEx"</c>;</example>
        internal string ChartEx
        {
            // Like VmlDrawing, this is fixed for every scheme because a subclass cannot override
            // it. It sits under a 2014 root rather than the 2006 root of most types here, so it
            // cannot be formed by changing the last path segment of another member.
            get { return "http://schemas.microsoft.com/office/2014/relationships/chartEx"; }
        }

        /// <summary>
        /// A relationship type that object Oleobject
        /// </summary>
        /// <example><c>http://schemas.openxmlformats.org/officeDocument/2006/relationships/oleObject</c></example>
        abstract internal string OleObject { get; }

        /// <summary>
        /// A relationship type that object package
        /// </summary>
        /// <example><c>"http://schemas.openxmlformats.org/officeDocument/2006/relationships/package"</c></example>
        abstract internal string Package { get; }

        /// <summary>
        /// A relationship type that object Connections
        /// </summary>
        /// <example><c>http://schemas.openxmlformats.org/officeDocument/2006/relationships/connections</c></example>
        abstract internal string Connections { get; }

        /// <summary>
        /// A relationship type that object Pivot Table Definition
        /// </summary>
        /// <example><c>http://schemas.openxmlformats.org/officeDocument/2006/relationships/pivotCacheDefinition</c></example>
        abstract internal string PivotCacheDefinition { get; }

        /// <summary>
        /// A relationship type that object Pivot Cache Records
        /// </summary>
        /// <example><c>http://schemas.openxmlformats.org/officeDocument/2006/relationships/pivotCacheRecords</c></example>
        abstract internal string PivotCacheRecords { get; }

        /// <summary>
        /// A relationship type that object pivot Table
        /// </summary>
        /// <example><c>http://schemas.openxmlformats.org/officeDocument/2006/relationships/pivotTable</c></example>
        abstract internal string PivotTable { get; }

        /// <summary>
        /// A relationship type that object xml maps
        /// </summary>
        /// <example><c>http://schemas.openxmlformats.org/officeDocument/2006/relationships/xmlMaps</c></example>
        abstract internal string XmlMap { get; }

        /// <summary>
        /// A relationship type that TableSingleCells
        /// </summary>
        /// <example><c>http://schemas.openxmlformats.org/officeDocument/2006/relationships/tableSingleCells</c></example>
        abstract internal string TableSingleCells { get; }

        /// <summary>
        /// A relationship type that object query Table Relationship
        /// </summary>
        /// <example><c>http://schemas.openxmlformats.org/officeDocument/2006/relationships/queryTable</c></example>
        abstract internal string QueryTable { get; }

        /// <summary>
        /// A relationship type that object user Shapes
        /// </summary>
        /// <example><c>http://schemas.openxmlformats.org/officeDocument/2006/relationships/chartUserShapes</c></example>
        abstract internal string ChartUserShapes { get; }

        /// <summary>
        /// A relationship type that object Usernames
        /// </summary>
        /// <example><c>http://schemas.openxmlformats.org/officeDocument/2006/relationships/usernames</c></example>
        abstract internal string Usernames { get; }

        /// <summary>
        /// A relationship type that object RevisionHeaders
        /// </summary>
        /// <example><c>http://schemas.openxmlformats.org/officeDocument/2006/relationships/revisionHeaders</c></example>
        abstract internal string RevisionHeaders { get; }

        /// <summary>
        /// A relationship type that object RevisionLog
        /// </summary>
        /// <example><c>http://schemas.openxmlformats.org/officeDocument/2006/relationships/revisionLog</c></example>
        abstract internal string RevisionLog { get; }

        /// <summary>
        /// A relationship type that object custom XML
        /// </summary>
        /// <example><c>http://schemas.openxmlformats.org/officeDocument/2006/relationships/customXml</c></example>
        abstract internal string CustomXml { get; }

        /// <summary>
        /// A relationship type that object custom XML Props
        /// </summary>
        /// <example><c>http://schemas.openxmlformats.org/officeDocument/2006/relationships/customXmlProps</c></example>
        abstract internal string CustomXmlProps { get; }

        /// <summary>
        /// Is shared strings type      
        /// </summary>
        /// <remarks>
        /// The method checks either the ECMA or PurlOCLC schemas.
        /// </remarks>
        /// <param name="relType">The actual relationship type</param>
        /// <returns>True if the passed type is the appropriate type</returns>
        internal static bool IsSharedStrings(string relType)
        {
            // Both the 2006 transitional URI and its purl.oclc.org counterpart are accepted. The
            // method is static and needs no AbstractRel instance, so a shared-strings relationship
            // can be recognised before any scheme has been chosen.
            switch (relType)
            {
                // A C# switch on a string is an exact, case-sensitive ordinal match. A different
                // letter case, surrounding spaces or a trailing slash all fall through to false.
                case "http://schemas.openxmlformats.org/officeDocument/2006/relationships/sharedStrings":
                // Only these two spellings are recognised. A value from any other scheme returns
                // false here even if a subclass returns it from SharedStrings.
                case "http://purl.oclc.org/ooxml/officeDocument/relationships/sharedStrings":
                    return true;

                // A null relType matches no case and lands here, so null returns false rather than
                // throwing.
                default:
                    return false;
            }
        }

        /// <summary>
        /// Is styles type
        /// </summary>
        /// <remarks>
        /// The method checks either the ECMA or PurlOCLC schemas.
        /// </remarks>
        /// <param name="relType">The actual relationship type</param>
        /// <returns>True if the passed type is the appropriate type</returns>
        internal static bool IsStyles(string relType)
        {
            // Follows the same rules as IsSharedStrings, for styles. Either naming form matches,
            // the comparison is exact and ordinal, and null returns false.
            switch (relType)
            {
                // This label equals Ecma376Rel.Styles. If the two drift apart, IsStyles returns
                // false for that class's own value.
                case "http://schemas.openxmlformats.org/officeDocument/2006/relationships/styles":
                case "http://purl.oclc.org/ooxml/officeDocument/relationships/styles":
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Is Connections type
        /// </summary>
        /// <remarks>
        /// The method checks either the ECMA or PurlOCLC schemas.
        /// </remarks>
        /// <param name="relType">The actual relationship type</param>
        /// <returns>True if the passed type is the appropriate type</returns>
        internal static bool IsConnections(string relType)
        {
            // Follows the same rules as IsSharedStrings, for connections. Either naming form
            // matches, the comparison is exact and ordinal, and null returns false.
            switch (relType)
            {
                // This label equals Ecma376Rel.Connections. Keep the two in step, or this check
                // rejects the value that class supplies.
                case "http://schemas.openxmlformats.org/officeDocument/2006/relationships/connections":
                case "http://purl.oclc.org/ooxml/officeDocument/relationships/connections":
                    return true;

                default:
                    return false;
            }
        }
    }
}
