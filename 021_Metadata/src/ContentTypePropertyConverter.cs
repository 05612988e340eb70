/*
 * Converts content type properties between the native document model and the spreadsheet model,
 * singly or by array, and copies a spreadsheet property's name, type and value back onto an
 * existing native instance.
 */
using Aspose.Cells.Properties;
using GalnoRas.Metadata.Formats.Document;

internal sealed class ContentTypePropertyConverter
{
    public SpreadsheetContentTypeProperty ToSpreadsheetProperty(ContentTypeProperty property)
    {
        return new SpreadsheetContentTypeProperty(property.Name, property.Value, property.Type);
    }

    /// <summary>
    /// The result keeps input order and length, and an empty array gives an empty array.
    /// </summary>
    public SpreadsheetContentTypeProperty[] ToSpreadsheetProperties(ContentTypeProperty[] properties)
    {
        var contentTypeInformationProperties = new System.Collections.Generic.List<SpreadsheetContentTypeProperty>();
        foreach (var property in properties)
        {
            contentTypeInformationProperties.Add(ToSpreadsheetProperty(property));
        }

        return contentTypeInformationProperties.ToArray();
    }

    public void CopyToNativeProperty(SpreadsheetContentTypeProperty property, ContentTypeProperty target)
    {
        if (property == null)
        {
            return;
        }

        target.Name = property.Name;
        target.Type = property.SpreadsheetPropertyType;
        // A null source value leaves the target's previous value in place rather than clearing it.
        if (property.Value != null)
        {
            target.Value = property.Value.ToClass<string>();
        }
    }
}
