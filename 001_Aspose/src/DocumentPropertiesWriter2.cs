/*
 * Writes a workbook's document properties as an XML document through an XmlStreamWriter. WriteAll
 * writes the declaration and a root element with six qualified attributes, then one of two bodies,
 * then closes the root. WriteApplicationName is the short body, holding only the application name.
 * WriteSummary is the full body: non-empty built-in text properties, the three timestamps, and
 * every custom property. Each entry method first stores the writer it receives in a field, and
 * WriteCustomProperty reads that field.
 */
using System;

internal sealed class DocumentPropertiesWriter2
{
    [FieldFlag]
    private OdsExportContext context;

    [FieldFlag]
    private Aspose.Cells.Workbook workbook;

    /// <summary>
    /// Set by each entry method before any writing; WriteCustomProperty has no writer parameter and
    /// uses this field, so it only works after WriteSummary has set it.
    /// </summary>
    [FieldFlag]
    private XmlStreamWriter writer;

    internal DocumentPropertiesWriter2(OdsExportContext context)
    {
        this.context = context;
        // The workbook reference is taken once here, so all later writes read properties from the
        // workbook the context held at construction.
        this.workbook = context.Workbook;
    }

    internal void WriteAll(XmlStreamWriter xmlWriter, bool applicationOnly)
    {
        this.writer = xmlWriter;
        xmlWriter.WriteDeclaration();
        xmlWriter.WriteSimpleElement(StringTable.GetString(-301306435));

        xmlWriter.WriteQualifiedAttribute(StringTable.GetString(-301380479), StringTable.GetString(-301333265), null, StringTable.GetString(-301329887));
        xmlWriter.WriteQualifiedAttribute(StringTable.GetString(-301380479), StringTable.GetString(-301329588), null, StringTable.GetString(-301285899));
        xmlWriter.WriteQualifiedAttribute(StringTable.GetString(-301380479), StringTable.GetString(-301330248), null, StringTable.GetString(-301425918));
        xmlWriter.WriteQualifiedAttribute(StringTable.GetString(-301380479), StringTable.GetString(-301426245), null, StringTable.GetString(-301330249));
        xmlWriter.WriteQualifiedAttribute(StringTable.GetString(-301380479), StringTable.GetString(-301330134), null, StringTable.GetString(-301330144));
        // Unlike the five fixed attributes above, this one takes a different first table string
        // and its value comes from the context's ApplicationName.
        xmlWriter.WriteQualifiedAttribute(StringTable.GetString(-301333265), StringTable.GetString(-301424990), null, context.ApplicationName);

        // Both branches open an element with the same name; applicationOnly only decides how much
        // goes inside it.
        if (applicationOnly)
        {
            this.WriteApplicationName(xmlWriter);
        }
        else
        {
            this.WriteSummary(xmlWriter);
        }

        xmlWriter.WriteFullEndElement();
        // The root is closed first; a trailing newline follows only when the writer is set to
        // indent.
        xmlWriter.WriteNewLineIfIndented();
    }

    internal void WriteApplicationName(XmlStreamWriter xmlWriter)
    {
        this.writer = xmlWriter;
        this.writer.WriteSimpleElement(StringTable.GetString(-301306470));

        Aspose.Cells.Properties.BuiltInDocumentPropertyCollection builtInDocumentPropertys = workbook.BuiltInDocumentProperties;

        // A null or empty application name leaves no child element, so the wrapper element can be
        // written empty.
        if (!StringUtilities.IsNullOrEmpty(builtInDocumentPropertys.NameOfApplication))
        {
            this.writer.WriteElement(StringTable.GetString(-301306488), builtInDocumentPropertys.NameOfApplication);
        }

        this.writer.WriteFullEndElement();
    }

    internal void WriteSummary(XmlStreamWriter xmlWriter)
    {
        this.writer = xmlWriter;
        this.writer.WriteSimpleElement(StringTable.GetString(-301306470));

        Aspose.Cells.Properties.BuiltInDocumentPropertyCollection builtInDocumentPropertys = workbook.BuiltInDocumentProperties;

        // Each text property below follows the same rule: null or empty values are skipped, and
        // non-empty ones become one element each, in this fixed order.
        if (!StringUtilities.IsNullOrEmpty(builtInDocumentPropertys.NameOfApplication))
        {
            this.writer.WriteElement(StringTable.GetString(-301306488), builtInDocumentPropertys.NameOfApplication);
        }

        if (!StringUtilities.IsNullOrEmpty(builtInDocumentPropertys.Author))
        {
            this.writer.WriteElement(StringTable.GetString(-301304423), builtInDocumentPropertys.Author);
        }

        if (!StringUtilities.IsNullOrEmpty(builtInDocumentPropertys.Subject))
        {
            this.writer.WriteElement(StringTable.GetString(-301250825), builtInDocumentPropertys.Subject);
        }

        if (!StringUtilities.IsNullOrEmpty(builtInDocumentPropertys.Keywords))
        {
            this.writer.WriteElement(StringTable.GetString(-301304442), builtInDocumentPropertys.Keywords);
        }

        if (!StringUtilities.IsNullOrEmpty(builtInDocumentPropertys.Title))
        {
            this.writer.WriteElement(StringTable.GetString(-301425342), builtInDocumentPropertys.Title);
        }

        if (!StringUtilities.IsNullOrEmpty(builtInDocumentPropertys.Comments))
        {
            this.writer.WriteElement(StringTable.GetString(-301250860), builtInDocumentPropertys.Comments);
        }

        // Timestamps are written when the collection contains their key, whatever the value is,
        // and always from the universal-time form through FormatUtcInvariant.
        if (builtInDocumentPropertys.Contains(StringTable.GetString(-301304341)))
        {
            this.writer.WriteElement(StringTable.GetString(-301304358), CellFormatHelper2.FormatUtcInvariant(builtInDocumentPropertys.CreatedUniversalTime));
        }

        if (builtInDocumentPropertys.Contains(StringTable.GetString(-301304383)))
        {
            this.writer.WriteElement(StringTable.GetString(-301428062), CellFormatHelper2.FormatUtcInvariant(builtInDocumentPropertys.LastSavedUniversalTime));
        }

        if (builtInDocumentPropertys.Contains(StringTable.GetString(-301304523)))
        {
            this.writer.WriteElement(StringTable.GetString(-301304549), CellFormatHelper2.FormatUtcInvariant(builtInDocumentPropertys.LastPrintedUniversalTime));
        }

        Aspose.Cells.Properties.CustomDocumentPropertyCollection customDocumentPropertys = workbook.CustomDocumentProperties;

        // Custom properties are written in collection order, after all built-in ones.
        for (int i = 0; i < customDocumentPropertys.Count; i++)
        {
            Aspose.Cells.Properties.DocumentProperty property = customDocumentPropertys[i];
            string name = property.Name;
            // Properties with either of these two names become a plain element, named by a table
            // prefix plus the property name and holding ToString(). They skip the typed form that
            // WriteCustomProperty produces.
            if (name == StringTable.GetString(-301304755) || name == StringTable.GetString(-301304394))
            {
                this.writer.WriteElement(StringTable.GetString(-301304563) + property.Name, property.ToString());
            }
            else
            {
                this.WriteCustomProperty(property);
            }
        }

        this.writer.WriteFullEndElement();
    }

    /// <summary>
    /// Writes one custom property as an element with the name as an escaped attribute, an optional
    /// type attribute, and the value as text.
    /// </summary>
    private void WriteCustomProperty(Aspose.Cells.Properties.DocumentProperty property)
    {
        this.writer.WriteSimpleElement(StringTable.GetString(-301304455));
        this.writer.WriteEscapedAttribute(StringTable.GetString(-301304479), property.Name);

        string valueType = null;
        string valueText = null;

        switch (property.Type)
        {
            // Double and Number share one type string, and both use ToString() for the text.
            case Aspose.Cells.Properties.PropertyType.Double:
            case Aspose.Cells.Properties.PropertyType.Number:
                valueType = StringTable.GetString(-301406199);
                valueText = property.ToString();
                break;
            case Aspose.Cells.Properties.PropertyType.Boolean:
                valueType = StringTable.GetString(-301353481);
                // Booleans become one of two fixed table strings rather than the runtime's
                // True/False text.
                valueText = ((bool)property.Value) ? StringTable.GetString(-301353507) : StringTable.GetString(-301353503);
                break;
            case Aspose.Cells.Properties.PropertyType.DateTime:
                valueType = StringTable.GetString(-301425420);
                // Date values are formatted directly with a table format string; unlike the
                // built-in timestamps, no UTC conversion happens here.
                valueText = ((DateTime)property.Value).ToString(StringTable.GetString(-301304495));
                break;
            default:
                // Other property types get no type attribute, only their ToString() text.
                valueText = property.ToString();
                break;
        }

        if (valueType != null)
        {
            this.writer.WriteEscapedAttribute(StringTable.GetString(-301315395), valueType);
        }

        this.writer.WriteText(valueText);
        this.writer.WriteFullEndElement();
    }
}
