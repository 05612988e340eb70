/*
 * Holds a text string and its position, and writes them through a decoded format string.
 */
using System.Drawing;

internal sealed class TextAnnotation2
{
    private readonly string text;
    private PointF position = PointF.Empty;

    internal TextAnnotation2(string text, PointF position)
    {
        this.text = text;
        this.position = position;
    }

    internal string GetText()
    {
        return text;
    }

    internal PointF GetPosition()
    {
        return position;
    }

    internal void WriteTo(PdfWriter2 writer)
    {
        // Coordinates are truncated toward zero by the int cast, so 12.7 becomes 12 and -3.9
        // becomes -3.
        string x = ValueConverter5.FormatInteger((int)position.X);
        string y = ValueConverter5.FormatInteger((int)position.Y);
        writer.WriteFormatted(StringDecoder2.GetString(1580245541), text, x, y);
    }
}
