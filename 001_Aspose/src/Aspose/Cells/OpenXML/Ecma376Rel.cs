/*
 * Supplies the ECMA-376 relationship type URIs by overriding every abstract property of
 * AbstractRel with a getter that returns a fixed string literal, mostly under
 * schemas.openxmlformats.org. The class has no fields or state, so every instance returns the same
 * values and the properties can be read in any order. VmlDrawing and ChartEx are not overridden
 * because AbstractRel already implements them. AbstractRel.IsSharedStrings, IsStyles and
 * IsConnections accept either the value returned here or a purl.oclc.org form, whereas C# string
 * equality with one of these properties matches only this exact, case-sensitive text.
 */
namespace Aspose.Cells.OpenXML
{
    /// <summary>
    /// This class contains all URIs conform the ECMA 376.
    /// </summary>
    class Ecma376Rel : AbstractRel
    {
        internal override string AppProps
        {
            get { return "http://schemas.openxmlformats.org/officeDocument/2006/relationships/extended-properties"; }
        }
        /// <summary>
        /// Unlike most types here, this URI sits under package/2006/relationships/metadata rather
        /// than officeDocument/2006/relationships, so it does not share the prefix used by the
        /// other properties.
        /// </summary>
        internal override string CoreProps
        {
            get { return "http://schemas.openxmlformats.org/package/2006/relationships/metadata/core-properties"; }
        }
        internal override string CustProps
        {
            get { return "http://schemas.openxmlformats.org/officeDocument/2006/relationships/custom-properties"; }
        }
        internal override string OfficeDocument
        {
            get { return "http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument"; }
        }
        /// <summary>
        /// Returns the same literal as the first case in AbstractRel.IsSharedStrings, so
        /// IsSharedStrings(SharedStrings) yields true; changing one without the other would break
        /// that match.
        /// </summary>
        internal override string SharedStrings
        {
            get { return "http://schemas.openxmlformats.org/officeDocument/2006/relationships/sharedStrings"; }
        }
        /// <summary>
        /// Equals the first case of AbstractRel.IsStyles, so IsStyles(Styles) is true as long as
        /// the two literals stay identical.
        /// </summary>
        internal override string Styles
        {
            get { return "http://schemas.openxmlformats.org/officeDocument/2006/relationships/styles"; }
        }
        internal override string Worksheet
        {
            get { return "http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet"; }
        }
        internal override string Chartsheet
        {
            get { return "http://schemas.openxmlformats.org/officeDocument/2006/relationships/chartsheet"; }
        }
        internal override string Dialogsheet
        {
            get { return "http://schemas.openxmlformats.org/officeDocument/2006/relationships/dialogsheet"; }
        }
        /// <summary>
        /// This property and XlMacrosheet use the schemas.microsoft.com/office/2006 namespace
        /// instead of schemas.openxmlformats.org. They are declared in the opposite order from
        /// AbstractRel, which does not affect how the overrides bind.
        /// </summary>
        internal override string IntlMacrosheet
        {
            get { return "http://schemas.microsoft.com/office/2006/relationships/xlIntlMacrosheet"; }
        }
        internal override string XlMacrosheet
        {
            get { return "http://schemas.microsoft.com/office/2006/relationships/xlMacrosheet"; }
        }
        internal override string Theme
        {
            get { return "http://schemas.openxmlformats.org/officeDocument/2006/relationships/theme"; }
        }
        /// <summary>
        /// The Theme URI is a prefix of this one, so a test such as StartsWith(Theme) would also
        /// accept a themeOverride relationship; only full equality separates the two.
        /// </summary>
        internal override string ThemeOverride
        {
            get { return "http://schemas.openxmlformats.org/officeDocument/2006/relationships/themeOverride"; }
        }
        internal override string Drawing
        {
            get { return "http://schemas.openxmlformats.org/officeDocument/2006/relationships/drawing"; }
        }
        internal override string PrinterSettings
        {
            get { return "http://schemas.openxmlformats.org/officeDocument/2006/relationships/printerSettings"; }
        }
        /// <summary>
        /// This URI is a prefix of TableSingleCells, so table relationships must be matched by full
        /// equality. A prefix test would also accept the tableSingleCells type.
        /// </summary>
        internal override string Table
        {
            get
            {
                return "http://schemas.openxmlformats.org/officeDocument/2006/relationships/table";
            }
        }
        internal override string Comments
        {
            get { return "http://schemas.openxmlformats.org/officeDocument/2006/relationships/comments"; }
        }
        internal override string ExternalLink
        {
            get { return "http://schemas.openxmlformats.org/officeDocument/2006/relationships/externalLink"; }
        }

        /// <summary>
        /// ExternalLinkPath
        /// </summary>
        internal override string ExternalLinkPath
        {
            // ExternalLink's value followed by "Path" gives this one, so a
            // StartsWith(ExternalLink) check would match both types.
            get
            {
                return "http://schemas.openxmlformats.org/officeDocument/2006/relationships/externalLinkPath";
            }
        }
        internal override string Image
        {
            get { return "http://schemas.openxmlformats.org/officeDocument/2006/relationships/image"; }
        }
        internal override string CalcChain
        {
            get
            {
                return "http://schemas.openxmlformats.org/officeDocument/2006/relationships/calcChain";
            }
        }
        internal override string Hyperlink
        {
            get { return "http://schemas.openxmlformats.org/officeDocument/2006/relationships/hyperlink"; }
        }
        /// <summary>
        /// Chart is a prefix of both Chartsheet and ChartUserShapes, so prefix matching on this
        /// value would also accept those relationships.
        /// </summary>
        internal override string Chart
        {
            get { return "http://schemas.openxmlformats.org/officeDocument/2006/relationships/chart"; }
        }
        internal override string OleObject
        {
            get { return "http://schemas.openxmlformats.org/officeDocument/2006/relationships/oleObject"; }
        }
        internal override string Package
        {
            get { return "http://schemas.openxmlformats.org/officeDocument/2006/relationships/package"; }
        }
        /// <summary>
        /// Equals the first case of AbstractRel.IsConnections, so IsConnections(Connections)
        /// returns true.
        /// </summary>
        internal override string Connections
        {
            get
            {
                return "http://schemas.openxmlformats.org/officeDocument/2006/relationships/connections";
            }
        }
        internal override string PivotCacheDefinition
        {
            get { return "http://schemas.openxmlformats.org/officeDocument/2006/relationships/pivotCacheDefinition"; }
        }
        internal override string PivotCacheRecords
        {
            get { return "http://schemas.openxmlformats.org/officeDocument/2006/relationships/pivotCacheRecords"; }
        }
        internal override string PivotTable
        {
            get { return "http://schemas.openxmlformats.org/officeDocument/2006/relationships/pivotTable"; }
        }
        /// <summary>
        /// The property name is singular, but the URI ends in the plural xmlMaps. A string built or
        /// compared as xmlMap would not equal this value.
        /// </summary>
        internal override string XmlMap
        {
            get
            {
                return "http://schemas.openxmlformats.org/officeDocument/2006/relationships/xmlMaps";
            }
        }

        /// <summary>
        /// Gets TableSingle Cell XmlMap
        /// </summary>
        internal override string TableSingleCells
        {
            // Accessed through the TableSingleCells property; unlike the other getters here it
            // carries a summary that mentions XmlMap, but it returns only this tableSingleCells
            // URI.
            get
            {
                return "http://schemas.openxmlformats.org/officeDocument/2006/relationships/tableSingleCells";
            }
        }

        /// <summary>
        /// Gets query Table Relationship
        /// </summary>
        internal override string QueryTable
        {
            get
            {
                return "http://schemas.openxmlformats.org/officeDocument/2006/relationships/queryTable";
            }
        }

        internal override string ChartUserShapes
        {
            get
            {
                return "http://schemas.openxmlformats.org/officeDocument/2006/relationships/chartUserShapes";
            }
        }

        /// <summary>
        /// Gets the Usernames part.
        /// </summary>
        internal override string Usernames
        {
            // Usernames, RevisionHeaders and RevisionLog each return a distinct type under the
            // same officeDocument/2006/relationships prefix, and none of them is a prefix of
            // another.
            get
            {
                return "http://schemas.openxmlformats.org/officeDocument/2006/relationships/usernames";
            }
        }
        /// <summary>
        /// Gets the RevisionHeaders part.
        /// </summary>
        internal override string RevisionHeaders
        {
            get
            {
                return "http://schemas.openxmlformats.org/officeDocument/2006/relationships/revisionHeaders";
            }
        }

        /// <summary>
        /// Gets the RevisionLog part.
        /// </summary>
        internal override string RevisionLog
        {
            get
            {
                return "http://schemas.openxmlformats.org/officeDocument/2006/relationships/revisionLog";
            }
        }

        /// <summary>
        /// Gets Custom XML
        /// </summary>
        internal override string CustomXml
        {
            get
            {
                return "http://schemas.openxmlformats.org/officeDocument/2006/relationships/customXml";
            }
        }

        /// <summary>
        /// Gets Custom XML Props
        /// </summary>
        internal override string CustomXmlProps
        {
            // Begins with the CustomXml URI, so as with ExternalLinkPath only exact equality tells
            // customXmlProps apart from customXml.
            get
            {
                return "http://schemas.openxmlformats.org/officeDocument/2006/relationships/customXmlProps";
            }
        }
    }
}
