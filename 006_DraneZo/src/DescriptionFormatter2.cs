/*
 * Builds a text summary of a FontFile2. It writes the family name and format, then for each table
 * its name, its category and a marker for whether its source is a FileStreamSource; when there are
 * no tables it writes a single fallback line instead.
 */
using System.Text;

internal sealed class DescriptionFormatter2
{
    public static string Describe(FontFile2 font)
    {
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.AppendFormat(StringDecoder2.GetString(1580594856), font.GetFamilyName());
        stringBuilder.AppendFormat(StringDecoder2.GetString(1580594871), font.GetFormat());
        // A null table array and a zero-length one both take the fallback branch; GetTables is
        // called again to fetch the array for the loop.
        if (font.GetTables() != null && font.GetTables().Length != 0)
        {
            stringBuilder.AppendFormat(StringDecoder2.GetString(1580593474));
            ResourceKey5[] array = font.GetTables();
            foreach (ResourceKey5 table in array)
            {
                stringBuilder.AppendFormat(StringDecoder2.GetString(1580593505), table.GetName());
                stringBuilder.AppendFormat(StringDecoder2.GetString(1580593420), table.GetCategory());
                stringBuilder.AppendFormat(StringDecoder2.GetString(1580593430), table.GetSource() is FileStreamSource ? StringDecoder2.GetString(1580696739) : StringDecoder2.GetString(1580593460));
            }
        }
        else
        {
            stringBuilder.AppendFormat(StringDecoder2.GetString(1580593607));
        }
        return stringBuilder.ToString();
    }
}
