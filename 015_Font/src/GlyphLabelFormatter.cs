/*
 * Exception type whose private helper formats a glyph id and a detail text into a template taken
 * from StringDecoder.
 */
using Aspose.Font.Glyphs;

internal sealed class GlyphLabelFormatter : FontDataException
{
    private static string FormatMessage(GlyphId glyphId, string detail)
    {
        string message = string.Format(StringDecoder.GetString(1905196241), glyphId.ToString(), detail);
        return message;
    }
}
