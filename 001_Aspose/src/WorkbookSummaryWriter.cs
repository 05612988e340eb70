/*
 * Writes an XML part for a workbook. It emits a root element whose attributes include a culture
 * name derived from the workbook's language setting, then a head block of fixed entries, a title
 * from the document's Title property, and one entry per worksheet in sheetSource. WriteContent
 * calls these section writers in that order and then closes the root, so sheetSource must be set
 * before it runs.
 */
using Aspose.Cells;

internal sealed class WorkbookSummaryWriter : PartWriterBase
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private Workbook workbook;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal ExportContext6 sheetSource;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal TableKind tableKind = TableKind.bviw;

    public WorkbookSummaryWriter(Workbook workbook)
    {
        this.workbook = workbook;
        this.data = StringTable.xjd(-301426389);
    }

    internal override void WriteContent(XmlStreamWriter writer)
    {
        writer.WriteDeclaration();
        writer.WriteRawText(StringTable.xjd(-301426401));
        writer.WriteSimpleElement(StringTable.xjd(-301424972));
        writer.WriteEscapedAttribute(StringTable.xjd(-301424990), StringTable.xjd(-301424996));
        CountryCode code = this.workbook.Settings.LanguageCode;
        // Default falls back to USA, so that a concrete country code is mapped to an LCID and then
        // to a culture name.
        if (code == CountryCode.Default)
        {
            code = CountryCode.USA;
        }
        writer.WriteEscapedAttribute(StringTable.xjd(-301425009), LocaleCodeMapper.GetCultureName(LocaleCodeMapper.CountryToLcid(code)));
        writer.WriteEscapedAttribute(StringTable.xjd(-301380479), StringTable.xjd(-301425712));
        this.WriteHead(writer);
        this.WriteDocTitle(writer);
        this.WriteNavMap(writer);
        writer.WriteFullEndElement();
        writer.WriteNewLineIfIndented();
    }

    /// <summary>
    /// Writes a container holding five child elements of the same name, each with two attributes.
    /// One value appends EpubSaver.lws to a fixed prefix, one comes from
    /// ApplicationInfo.GetFifthLabel, and the rest are fixed strings. Each child is closed before
    /// the container.
    /// </summary>
    private void WriteHead(XmlStreamWriter writer)
    {
        writer.WriteSimpleElement(StringTable.xjd(-301357924));
        writer.WriteSimpleElement(StringTable.xjd(-301426245));
        writer.WriteEscapedAttribute(StringTable.xjd(-301357850), StringTable.xjd(-301424904));
        writer.WriteEscapedAttribute(StringTable.xjd(-301426237), StringTable.xjd(-301424918) + EpubSaver.lws);
        writer.WriteEndElement();
        writer.WriteSimpleElement(StringTable.xjd(-301426245));
        writer.WriteEscapedAttribute(StringTable.xjd(-301357850), StringTable.xjd(-301424934));
        writer.WriteEscapedAttribute(StringTable.xjd(-301426237), StringTable.xjd(-301362082));
        writer.WriteEndElement();
        writer.WriteSimpleElement(StringTable.xjd(-301426245));
        writer.WriteEscapedAttribute(StringTable.xjd(-301357850), StringTable.xjd(-301424950));
        writer.WriteEscapedAttribute(StringTable.xjd(-301426237), ApplicationInfo.GetFifthLabel());
        writer.WriteEndElement();
        writer.WriteSimpleElement(StringTable.xjd(-301426245));
        writer.WriteEscapedAttribute(StringTable.xjd(-301357850), StringTable.xjd(-301425090));
        writer.WriteEscapedAttribute(StringTable.xjd(-301426237), StringTable.xjd(-301355666));
        writer.WriteEndElement();
        writer.WriteSimpleElement(StringTable.xjd(-301426245));
        writer.WriteEscapedAttribute(StringTable.xjd(-301357850), StringTable.xjd(-301425115));
        writer.WriteEscapedAttribute(StringTable.xjd(-301426237), StringTable.xjd(-301355666));
        writer.WriteEndElement();
        writer.WriteEndElement();
    }

    /// <summary>
    /// Writes the title element from BuiltInDocumentProperties.Title inside its own wrapper
    /// element.
    /// </summary>
    private void WriteDocTitle(XmlStreamWriter writer)
    {
        writer.WriteSimpleElement(StringTable.xjd(-301426283));
        writer.WriteElement(StringTable.xjd(-301361690), this.workbook.BuiltInDocumentProperties.Title);
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Each entry uses a 1-based order for its id suffix and order attribute but the 0-based index
    /// for the file name. The third sheet (index 2) gets order 3 and GetSheetFileName(2). An empty
    /// array yields an empty container.
    /// </summary>
    private void WriteNavMap(XmlStreamWriter writer)
    {
        writer.WriteSimpleElement(StringTable.xjd(-301426298));
        for (int index = 0; index < this.sheetSource.brzg.Length; index++)
        {
            int order = index + 1;
            Worksheet sheet = this.sheetSource.brzg[index];
            writer.WriteSimpleElement(StringTable.xjd(-301426191));
            writer.WriteEscapedAttribute(StringTable.xjd(-301379500), StringTable.xjd(-301425139) + order.ToString());
            writer.WriteEscapedAttribute(StringTable.xjd(-301426206), NumberFormatter.FormatInt(order));
            // The label element wraps the sheet name, and the following element carries the file
            // name as an attribute. Both sit inside the entry, which is closed last.
            writer.WriteSimpleElement(StringTable.xjd(-301426222));
            writer.WriteElement(StringTable.xjd(-301361690), sheet.Name);
            writer.WriteFullEndElement();
            writer.WriteSimpleElement(StringTable.xjd(-301426237));
            writer.WriteEscapedAttribute(StringTable.xjd(-301426371), HtmlSheetExporter.GetSheetFileName(index));
            writer.WriteEndElement();
            writer.WriteFullEndElement();
        }
        writer.WriteFullEndElement();
    }
}
