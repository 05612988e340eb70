/*
 * Writes the workbook's XML map collection as one root element. The root holds optional
 * attributes, raw strings kept in the collection, and one element per map with its settings as
 * attributes. When a map has a data binding, that element also holds a nested binding element.
 * Booleans are written as one of two fixed StringTable strings, and useUrl decides what the
 * binding's first attribute holds.
 */
using System.Diagnostics;
using Aspose.Cells;

internal sealed class XmlMapsWriter : PartWriterBase
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] [FieldFlag]
    private Aspose.Cells.Workbook workbook;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool useUrl;

    internal XmlMapsWriter(ExportContext7 context, bool writeUrl)
    {
        workbook = context.camw;
        useUrl = writeUrl;
    }

    internal XmlMapsWriter(Aspose.Cells.Workbook book, bool writeUrl)
    {
        workbook = book;
        useUrl = writeUrl;
    }

    internal override void Write(XmlStreamWriter writer)
    {
        writer.WriteStandalone(true);
        writer.WriteSimpleElement(StringTable.xjd(-301139749));
        XmlMapCollection boi = workbook.Worksheets.XmlMaps;
        // Root attributes are written before any raw string or child element. A null or empty
        // cjjl() is left out, while cjjj() is written whenever it is not null, even when empty.
        if (boi.cjjl() != null && boi.cjjl().Length > 0)
        {
            writer.WriteAttributeWithNamespace(StringTable.xjd(-301380479), null, boi.cjjl());
        }

        if (boi.cjjj() != null)
        {
            writer.WriteAttributeWithNamespace(StringTable.xjd(-301139755), null, boi.cjjj());
        }

        for (int i = 0; i < boi.cjji().Count; i++)
        {
            string value = (string) boi.cjji()[i];
            // Each stored string goes through WriteRawString rather than an escaping call.
            writer.WriteRawString(value);
        }

        for (int j = 0; j < boi.Count; j++)
        {
            XmlMap map = boi[j];
            WriteMap(writer, map);
        }

        writer.WriteFullEndElement();
        writer.WriteNewLineIfIndented();
        writer.Flush();
    }

    [BoolFlag(true)]
    private void WriteMap(XmlStreamWriter writer, XmlMap map)
    {
        XmlDataBinding val = map.DataBinding;
        writer.WriteSimpleElement(StringTable.xjd(-301139917));
        writer.WriteEscapedAttribute(StringTable.xjd(-301405704), EnumStringConverter.adba(map.cjis()));
        writer.WriteEscapedAttribute(StringTable.xjd(-301357869), map.Name);
        writer.WriteEscapedAttribute(StringTable.xjd(-301139927), map.cjiv());
        writer.WriteEscapedAttribute(StringTable.xjd(-301139937), map.cjiz());
        writer.WriteEscapedAttribute(StringTable.xjd(-301139960), map.cjja() ? StringTable.xjd(-301353507) : StringTable.xjd(-301353503));
        writer.WriteEscapedAttribute(StringTable.xjd(-301139871), map.cjir() ? StringTable.xjd(-301353507) : StringTable.xjd(-301353503));
        writer.WriteEscapedAttribute(StringTable.xjd(-301139885), map.cjiq() ? StringTable.xjd(-301353507) : StringTable.xjd(-301353503));
        writer.WriteEscapedAttribute(StringTable.xjd(-301139890), map.cjiu() ? StringTable.xjd(-301353507) : StringTable.xjd(-301353503));
        writer.WriteEscapedAttribute(StringTable.xjd(-301139541), map.cjit() ? StringTable.xjd(-301353507) : StringTable.xjd(-301353503));
        if (val != null)
        {
            writer.WriteSimpleElement(StringTable.xjd(-301139554));
            // The same attribute name carries the binding URL when useUrl is set; otherwise it
            // carries a boolean from cjhp(), followed by a second attribute from cjhn().
            if (useUrl)
            {
                writer.WriteEscapedAttribute(StringTable.xjd(-301139572), val.Url);
            }
            else
            {
                writer.WriteEscapedAttribute(StringTable.xjd(-301139572), val.cjhp() ? StringTable.xjd(-301353507) : StringTable.xjd(-301353503));
                writer.WriteEscapedAttribute(StringTable.xjd(-301139470), EnumStringConverter.adba(val.cjhn()));
            }

            // This attribute and the end element are written in both modes; the two optional
            // string attributes are skipped when null or empty.
            writer.WriteEscapedAttribute(StringTable.xjd(-301139481), EnumStringConverter.adaz(val.cjhr()));
            if (val.cjhq() != null && val.cjhq().Length > 0)
            {
                writer.WriteEscapedAttribute(StringTable.xjd(-301139507), val.cjhq());
            }

            if (val.cjho() != null && val.cjho().Length > 0)
            {
                writer.WriteEscapedAttribute(StringTable.xjd(-301139657), val.cjho());
            }

            writer.WriteFullEndElement();
        }

        // Closes the map element whether or not a binding was written.
        writer.WriteFullEndElement();
    }
}
