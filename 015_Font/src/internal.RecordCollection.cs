/// <summary>
/// Serializes the collection of ConversionOptions to XML text by joining decoded fragments around
/// each record's values. Null strings are skipped, and boolean and numeric values go through
/// XmlConvert.
/// </summary>
internal sealed class RecordCollection : System.Collections.ObjectModel.Collection<ConversionOptions>
{
    public string ToXml()
    {
        // The header and opening fragments come first and the closing fragment comes after all
        // records, so an empty collection still yields a complete document.
        System.Text.StringBuilder builder = new System.Text.StringBuilder(StringDecoder.GetString(1905218561));
        builder.Append(StringDecoder.GetString(1905218610));
        foreach (ConversionOptions entry in this)
        {
            // Each record is wrapped by this fragment and the two appended after its fields.
            builder.Append(StringDecoder.GetString(1905218737));
            if (entry.GetName() != null)
            {
                // Names and descriptions are escaped, so markup characters in them are
                // written as text.
                builder.Append(StringDecoder.GetString(1905218766) + System.Security.SecurityElement.Escape(entry.GetName()) + StringDecoder.GetString(1905218788));
            }
            // XmlConvert writes "true" or "false" whatever the current culture is.
            builder.Append(StringDecoder.GetString(1905218819) + System.Xml.XmlConvert.ToString(entry.GetIsEnabled()) + StringDecoder.GetString(1905218845));
            if (entry.GetFamilyName() != null)
            {
                builder.Append(StringDecoder.GetString(1905218876) + System.Security.SecurityElement.Escape(entry.GetFamilyName()) + StringDecoder.GetString(1905218889));
            }
            // Numeric values go through XmlConvert, so their text does not depend on the current
            // culture.
            builder.Append(StringDecoder.GetString(1905218907) + System.Xml.XmlConvert.ToString(entry.GetLength()) + StringDecoder.GetString(1905218925));
            builder.Append(StringDecoder.GetString(1905218948) + System.Xml.XmlConvert.ToString(entry.GetWeight()) + StringDecoder.GetString(1905218965));
            builder.Append(StringDecoder.GetString(1905218987) + System.Xml.XmlConvert.ToString(entry.GetOffset()) + StringDecoder.GetString(1905219010));
            if (entry.GetDescription() != null)
            {
                builder.Append(StringDecoder.GetString(1905219034) + System.Security.SecurityElement.Escape(entry.GetDescription()) + StringDecoder.GetString(1905219051));
            }
            builder.Append(StringDecoder.GetString(1905219065));
            builder.Append(StringDecoder.GetString(1905219094));
        }
        builder.Append(StringDecoder.GetString(1905219116));
        return builder.ToString();
    }
}
