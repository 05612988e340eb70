/*
 * Builds a text form of a color: a prefix, the color's own Format output and a separator, then
 * red, green and blue. All three use the same format string and culture, are separated by commas
 * and end with '}'.
 */
using System.Text;

/// <summary>
/// Writes a color as text.
/// </summary>
internal sealed class ColorStringFormatter
{
    public string Format(UnitColor color)
    {
        var sb = new StringBuilder(StringDecoder2.GetString(1580710276));

        sb
           .Append(color.Format())
           .Append(StringDecoder2.GetString(1580710288));

        var red = color.GetRed();
        var green = color.GetGreen();
        var blue = color.GetBlue();

        sb
           .Append(red.ToString(StringDecoder2.GetString(1580711099), ImageTools.Culture)).Append(',')
           .Append(green.ToString(StringDecoder2.GetString(1580711099), ImageTools.Culture)).Append(',')
           .Append(blue.ToString(StringDecoder2.GetString(1580711099), ImageTools.Culture)).Append('}');

        return sb.ToString();
    }
}
