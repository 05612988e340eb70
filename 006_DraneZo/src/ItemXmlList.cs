/*
 * Serializes a list of name entries into one XML string with one element per entry, leaving out
 * optional parts whose values are null.
 */
using System.Collections.Generic;
using System.Text;
using System.Xml;

/// <summary>
/// Stores a list of NameEntry objects.
/// </summary>
internal sealed class ItemXmlList : System.Collections.Generic.List<NameEntry>
{
    /// <summary>
    /// Retrieves a string that contains the XML representation of the current instance.
    /// </summary>
    /// <returns>The string that contains the XML representation of the current instance.</returns>
    public string ToXml()
    {
        // The builder is seeded with one table string and a second is appended before the loop, so
        // an empty list still yields these two plus the closing string.
        StringBuilder stringBuilder = new StringBuilder(StringTable5.Lookup(-844872382));
        stringBuilder.Append(StringTable5.Lookup(-844872331));
        foreach (NameEntry current in this)
        {
            stringBuilder.Append(StringTable5.Lookup(-844872206));
            // Kind, key and text are written only when non-null; SecurityElement.Escape replaces
            // <, >, &, double quote and apostrophe with entity references so their values stay
            // well-formed markup.
            if (current.GetKind() != null)
            {
                stringBuilder.Append(StringTable5.Lookup(-844872311) + System.Security.SecurityElement.Escape(current.GetKind().ToString()) + StringTable5.Lookup(-844872273));
            }
            // XmlConvert.ToString formats the numeric fields culture-independently, so the output
            // does not change with the thread's culture.
            stringBuilder.Append(StringTable5.Lookup(-844872124) + XmlConvert.ToString(current.GetNumber()) + StringTable5.Lookup(-844872090));
            if (current.GetKey() != null)
            {
                stringBuilder.Append(StringTable5.Lookup(-844872185) + System.Security.SecurityElement.Escape(current.GetKey().ToString()) + StringTable5.Lookup(-844872182));
            }
            stringBuilder.Append(StringTable5.Lookup(-844872164) + XmlConvert.ToString(current.GetStart()) + StringTable5.Lookup(-844872138));
            stringBuilder.Append(StringTable5.Lookup(-844871985) + XmlConvert.ToString(current.GetEnd()) + StringTable5.Lookup(-844871970));
            stringBuilder.Append(StringTable5.Lookup(-844871956) + XmlConvert.ToString(current.GetOffset()) + StringTable5.Lookup(-844872059));
            if (current.GetText() != null)
            {
                stringBuilder.Append(StringTable5.Lookup(-844872035) + System.Security.SecurityElement.Escape(current.GetText().ToString()) + StringTable5.Lookup(-844872020));
            }
            stringBuilder.Append(StringTable5.Lookup(-844872006));
            stringBuilder.Append(StringTable5.Lookup(-844871855));
        }
        // Appended once after the loop, whatever the number of entries.
        stringBuilder.Append(StringTable5.Lookup(-844871817));
        return stringBuilder.ToString();
    }
}
