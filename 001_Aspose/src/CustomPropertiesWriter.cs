/*
 * Writes a workbook's custom document properties as an XML part. WriteTo emits the root element
 * with namespace attributes taken from the export context. It then calls WriteProperty for each
 * property that passes the filter, handing out sequential ids. WriteProperty picks a type tag and
 * a text for the value and writes them as a child element named from that tag. Ooxml mode is
 * switched on for the whole part and turned off only briefly around the name attribute.
 */
using Aspose.Cells.Properties;
using System;
using System.Globalization;

internal sealed class CustomPropertiesWriter : PartWriterBase
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [FieldFlag]
    private Workbook workbook;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [FieldFlag]
    private ExportContext7 context;
    internal CustomPropertiesWriter(ExportContext7 KmlDoc)
    {
        workbook = KmlDoc.camw;
        context = KmlDoc;
    }

    /// <summary>
    /// Writes the custom document properties
    /// </summary>
    internal override void WriteTo(XmlStreamWriter writer)
    {
        // Nothing at all is written, not even the root element, when workbook.cisg.aocx() is true.
        if (workbook.cisg.aocx())
            return;

        writer.SetOoxmlMode(true);

        writer.WriteStandalone(true);
        writer.WriteSimpleElement(StringTable.xjd(-301123661));
        writer.WriteAttributeWithNamespace(StringTable.xjd(-301380479), null, context.caor.abjj());
        writer.WriteQualifiedAttribute(StringTable.xjd(-301380479), StringTable.xjd(-301135939), null, context.caor.abji());

        Aspose.Cells.Properties.CustomDocumentPropertyCollection cdpc = workbook.Worksheets.CustomDocumentProperties;
        // Ids start at 2 and advance only for properties that are written. For example, with three
        // properties where the second is a Blob, the other two receive ids 2 and 3.
        int id = 2;
        for (int i = 0; i < cdpc.Count; i++)
        {
            Aspose.Cells.Properties.DocumentProperty cdp = cdpc[i];
            // Three kinds of property are skipped: Blob properties, properties whose name matches
            // the fixed string under StringHelper.bfha, and those for which cguz() is true.
            if (cdp.Type != PropertyType.Blob
                && !StringHelper.bfha(cdp.Name, StringTable.xjd(-301136511))
                && !cdp.cguz())
            {
                WriteProperty(writer, cdp, id++);
            }
        }
        writer.WriteFullEndElement();

        writer.WriteNewLineIfIndented();
        writer.Flush();
    }

    [BoolFlag(true)]
    private void WriteProperty(XmlStreamWriter writer, Aspose.Cells.Properties.DocumentProperty dpi, int id)
    {
        writer.WriteSimpleElement(StringTable.xjd(-301303380));
        writer.WriteEscapedAttribute(StringTable.xjd(-301136395), StringTable.xjd(-301136415));
        writer.WriteEscapedAttribute(StringTable.xjd(-301136580), EnumStringConverter.adba(id));

        // Ooxml mode is saved, turned off for the name attribute and then restored, so later
        // attributes and elements are written in the mode the caller set.
        bool writeNamespace = writer.GetOoxmlMode();
        writer.SetOoxmlMode(false);
        writer.WriteQualifiedAttributeChecked(null, StringTable.xjd(-301357850), null, dpi.Name, true);
        writer.SetOoxmlMode(writeNamespace);

        if (dpi.IsLinkedToContent)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301136598), dpi.Source);
        }

        // The default type tag also serves strings and Number values that fail the int.MaxValue
        // check; any type not listed in the switch leaves val null.
        string type = StringTable.xjd(-301136615);
        string val = null;
        switch (dpi.Type)
        {
            case Aspose.Cells.Properties.PropertyType.Boolean:
                type = StringTable.xjd(-301284133);
                val = dpi.ToBool() ? StringTable.xjd(-301353507) : StringTable.xjd(-301353503);
                break;

            case Aspose.Cells.Properties.PropertyType.DateTime:
                type = StringTable.xjd(-301136620);
                // Dates use a fixed format with the invariant culture, so the output does not
                // depend on the current thread culture.
                val = ((DateTime)dpi.Value).ToString(StringTable.xjd(-301449587), CultureInfo.InvariantCulture);
                break;

            case Aspose.Cells.Properties.PropertyType.Double:
                type = StringTable.xjd(-301136635);
                val = dpi.ToString();
                break;

            case Aspose.Cells.Properties.PropertyType.Number:
                // A Number gets its own type tag only when cgvb() is below int.MaxValue; larger
                // values are written with the default tag.
                if (dpi.cgvb() < int.MaxValue)
                {
                    type = StringTable.xjd(-301136516);
                }
                val = dpi.ToString();
                break;

            case Aspose.Cells.Properties.PropertyType.String:
                val = dpi.ToString();
                break;
        }

        // The value element's name is the fixed prefix joined to the chosen type tag. The two end
        // calls close the value element and then the property element.
        writer.WriteSimpleElement(StringTable.xjd(-301136533) + type);
        writer.WriteText(val);
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
    }
}
