/*
 * Serializes the diagram's document properties as one XML element. It opens the element with five
 * qualified attributes and writes the text properties as child elements. It then adds the dated
 * children, closes the element, emits a newline when the writer indents, and flushes.
 */
using System;
using Aspose.Diagram;

internal sealed class DocumentPropsWriter
{
    private Diagram diagram;
    private XmlStreamWriter writer;

    internal DocumentPropsWriter(Diagram diagram, XmlStreamWriter writer)
    {
        this.diagram = diagram;
        this.writer = writer;
    }

    internal void WriteProperties()
    {
        writer.WriteBoolLiteral(true);
        writer.StartElement(StringTable.GetString2(-231351420));
        writer.WriteQualifiedAttribute(StringTable.GetString2(-231420461), StringTable.GetString2(-231415116), null, StringTable.GetString2(-231415142));
        writer.WriteQualifiedAttribute(StringTable.GetString2(-231420461), StringTable.GetString2(-231415734), null, StringTable.GetString2(-231415489));
        writer.WriteQualifiedAttribute(StringTable.GetString2(-231420461), StringTable.GetString2(-231388654), null, StringTable.GetString2(-231415326));
        writer.WriteQualifiedAttribute(StringTable.GetString2(-231420461), StringTable.GetString2(-231388448), null, StringTable.GetString2(-231415377));
        writer.WriteQualifiedAttribute(StringTable.GetString2(-231420461), StringTable.GetString2(-231388425), null, StringTable.GetString2(-231415398));
        DocumentProperties docProp = diagram.DocumentProps;

        writer.WriteElement(StringTable.GetString2(-231351709), docProp.Title);
        writer.WriteElement(StringTable.GetString2(-231351694), docProp.Subject);
        writer.WriteElement(StringTable.GetString2(-231351741), docProp.Creator);
        writer.WriteElement(StringTable.GetString2(-231351764), docProp.Keywords);
        writer.WriteElement(StringTable.GetString2(-231351746), docProp.Desc);

        // A printed or created time equal to DateTime.MinValue counts as unset, and its element is
        // left out entirely.
        if (docProp.TimePrinted > DateTime.MinValue)
        {
            writer.StartElement(StringTable.GetString2(-231351555), null);
            writer.WriteEscapedText(DiagramValueConverter.FormatUtcDate(docProp.TimePrinted));
            writer.EndEmptyOrFullElement();
        }

        if (docProp.TimeCreated > DateTime.MinValue)
        {
            // This created element and the one below carry the same attribute pair before their
            // UTC-formatted text.
            writer.StartElement(StringTable.GetString2(-231388471), null);
            writer.WriteNonEmptyAttribute(StringTable.GetString2(-231351637), null, StringTable.GetString2(-231351622));
            writer.WriteEscapedText(DiagramValueConverter.FormatUtcDate(docProp.TimeCreated));
            writer.EndEmptyOrFullElement();
        }

        // This element is always written and stamped with the current time at serialization rather
        // than a stored property, so two runs give different output.
        writer.StartElement(StringTable.GetString2(-231388457), null);
        writer.WriteNonEmptyAttribute(StringTable.GetString2(-231351637), null, StringTable.GetString2(-231351622));
        writer.WriteEscapedText(DiagramValueConverter.FormatUtcDate(DateTime.Now));
        writer.EndEmptyOrFullElement();
        writer.WriteElement(StringTable.GetString2(-231351606), docProp.Category);

        // A null or empty language falls back to a fixed default value from the string table, so
        // this element is never omitted.
        if (docProp.Language != null && docProp.Language.Length > 0)
        {
            writer.WriteElement(StringTable.GetString2(-231388482), docProp.Language);
        }
        else
        {
            writer.WriteElement(StringTable.GetString2(-231388482), StringTable.GetString2(-231462357));
        }

        // Closes the outer element opened at the start.
        writer.EndEmptyOrFullElement();
        writer.WriteLineIfIndented();
        writer.Flush();
    }
}
