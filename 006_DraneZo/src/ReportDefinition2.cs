#region Using directives

using System.Collections.Generic;
using System.IO;
using System.Xml;

#endregion

/// <summary>
/// Definition read from XML.
/// </summary>
internal sealed class ReportDefinition2
{
    #region Properties

    private ReportColumn[] columns;
    internal ReportColumn[] GetColumns()
    {
        return this.columns;
    }
    internal void SetColumns(ReportColumn[] value)
    {
        this.columns = value;
    }
    private string[] titles;
    internal string[] GetTitles()
    {
        return this.titles;
    }
    internal void SetTitles(string[] value)
    {
        this.titles = value;
    }
    private XmlSettings header;
    internal XmlSettings GetHeader()
    {
        return this.header;
    }
    internal void SetHeader(XmlSettings value)
    {
        this.header = value;
    }
    private XmlUnsignedConfig[] parameters;
    internal XmlUnsignedConfig[] GetParameters()
    {
        return this.parameters;
    }
    internal void SetParameters(XmlUnsignedConfig[] value)
    {
        this.parameters = value;
    }
    private XmlSectionParser[] groups;
    internal XmlSectionParser[] GetGroups()
    {
        return this.groups;
    }
    internal void SetGroups(XmlSectionParser[] value)
    {
        this.groups = value;
    }
    #endregion

    #region Description
    #region Parsing

    /// <summary>
    /// Parses an instance of the <see cref="ReportDefinition2"/> class from the XML database.
    /// </summary>
    /// <param name="fontsInfo">The XML database.</param>
    /// <param name="entryName">The key in the XML database.</param>
    /// <param name="categories">The set of categories to look up.</param>
    /// <returns>
    /// An instance of the <see cref="ReportDefinition2"/> class
    /// or null if the entry is not present in the XML database.
    /// </returns>
    internal static ReportDefinition2 Load(ArchiveWriter2 fontsInfo, string entryName, string[] categories)
    {
        // The lookup may fall back through the given categories, so a null result means no
        // candidate entry exists at all.
        PackageEntry entry = PdfHelpers.FindEntryWithFallback(fontsInfo, entryName, categories);
        if (entry == null)
        {
            return null;
        }
        // The entry stream is disposed here even if parsing throws.
        using (Stream data = entry.dfld())
        {
            return Load(data);
        }
    }

    /// <summary>
    /// Parses an instance of the <see cref="ReportDefinition2"/> class from the stream.
    /// </summary>
    /// <param name="fontDescription">The stream containing the XML.</param>
    /// <returns>An instance of the <see cref="ReportDefinition2"/> class based on the XML.</returns>
    internal static ReportDefinition2 Load(Stream fontDescription)
    {
        XmlDocument doc = new XmlDocument();
        // External entities and DTDs are not resolved, so loading never reaches out beyond the
        // given stream.
        doc.XmlResolver = null;
        doc.Load(fontDescription);

        // Only the first top-level element with the matching name is used; a document without one
        // yields null rather than an empty definition.
        foreach (XmlNode node in doc.ChildNodes)
        {
            if (node.LocalName.Equals(StringDecoder2.GetString(1580483708), System.StringComparison.OrdinalIgnoreCase))
            {
                ReportDefinition2 info = Load(node);
                return info;
            }
        }
        return null;
    }

    /// <summary>
    /// Parses an instance of the <see cref="ReportDefinition2"/> class from the DOM element.
    /// </summary>
    /// <param name="info">The DOM element containing the object.</param>
    /// <returns>An instance of the <see cref="ReportDefinition2"/> class based on the DOM element.</returns>
    internal static ReportDefinition2 Load(System.Xml.XmlNode info)
    {
        ReportDefinition2 definition = new ReportDefinition2();
        ParseChildren(info, definition);
        return definition;
    }

    /// <summary>
    /// Column and title elements accumulate in document order and may repeat, while header,
    /// parameter and group elements replace any earlier value, so a later duplicate wins.
    /// </summary>
    private static void ParseChildren(System.Xml.XmlNode info, ReportDefinition2 fontInfo)
    {
        List<ReportColumn> flagsList = new List<ReportColumn>();
        List<string> names = new List<string>();
        foreach (System.Xml.XmlNode child in info.ChildNodes)
        {
            if (child.LocalName.Equals(StringDecoder2.GetString(1580714650), System.StringComparison.OrdinalIgnoreCase))
            {
                flagsList.Add(ReportColumn.FromXml(child));
            }
            else if (child.LocalName.Equals(StringDecoder2.GetString(1580951615), System.StringComparison.OrdinalIgnoreCase))
            {
                names.Add(child.InnerText);
            }
            else if (child.LocalName.Equals(StringDecoder2.GetString(1580951650), System.StringComparison.OrdinalIgnoreCase))
            {
                fontInfo.SetHeader(XmlSettings.FromXml(child));
            }
            else if (child.LocalName.Equals(StringDecoder2.GetString(1581192006), System.StringComparison.OrdinalIgnoreCase))
            {
                // Every child node is converted, including comments or whitespace nodes if the
                // document keeps them, so the array length equals the raw child count.
                XmlUnsignedConfig[] xmlGlyphInfos = new XmlUnsignedConfig[child.ChildNodes.Count];
                for (int childIndex = 0; childIndex < child.ChildNodes.Count; childIndex++)
                {
                    xmlGlyphInfos[childIndex] = XmlUnsignedConfig.FromXml4(child.ChildNodes[childIndex]);
                }
                fontInfo.SetParameters(xmlGlyphInfos);
            }
            else if (child.LocalName.Equals(StringDecoder2.GetString(1581094544), System.StringComparison.OrdinalIgnoreCase))
            {
                fontInfo.SetGroups(PdfHelpers.ParseElements(child.ChildNodes));
            }
        }
        // Columns and titles are always set, to empty arrays when absent; header, parameters and
        // groups stay null when their elements are missing.
        fontInfo.SetColumns(flagsList.ToArray());
        fontInfo.SetTitles(names.ToArray());
    }
    #endregion

    #endregion
}
