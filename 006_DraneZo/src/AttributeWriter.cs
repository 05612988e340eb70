/*
 * Writes typed values as XML attributes by turning each into text with ValueConverter5 and, for
 * compound values, an encoded format string, then passing the text to WriteAttributeString.
 * Doubles go through the general formatter, while floats and every float component go through the
 * clamped formatter. Each overload carries the SkipPort(true) marker.
 */
using System.Drawing;

internal sealed class AttributeWriter : SafeXmlWriter
{
    [SkipPort(true)]
    public void WriteAttribute(string name, double value)
    {
        WriteAttributeString(name, ValueConverter5.FormatDoubleGeneral(value));
    }

    [SkipPort(true)]
    public void WriteAttribute(string name, float value)
    {
        WriteAttributeString(name, ValueConverter5.FormatFloatClamped(value));
    }

    [SkipPort(true)]
    public void WriteAttribute(string name, ColorValue9 color)
    {
        // The color is converted to one ARGB integer, formatted with FormatIntShort and placed in
        // a single-placeholder format string.
        WriteAttributeString(name, string.Format(StringDecoder2.GetString(1580669058), ValueConverter5.FormatIntShort(color.ToArgbInt())));
    }

    [SkipPort(true)]
    public void WriteAttribute(string name, float first, float second)
    {
        // The two floats fill the format's placeholders in argument order, first then second.
        string val = string.Format(StringDecoder2.GetString(1580242607), ValueConverter5.FormatFloatClamped(first), ValueConverter5.FormatFloatClamped(second));
        WriteAttributeString(name, val);
    }

    [SkipPort(true)]
    public void WriteAttribute(string name, RectangleF rect)
    {
        // The four placeholders receive X, Y, Width and Height in that order.
        string val = string.Format(StringDecoder2.GetString(1580242621), new object[]
        {
            ValueConverter5.FormatFloatClamped(rect.X),
            ValueConverter5.FormatFloatClamped(rect.Y),
            ValueConverter5.FormatFloatClamped(rect.Width),
            ValueConverter5.FormatFloatClamped(rect.Height)
        });
        WriteAttributeString(name, val);
    }

    [SkipPort(true)]
    public void WriteAttribute(string name, TransformMatrix4 matrix)
    {
        // The six placeholders receive the matrix components A through F in that order.
        string val = string.Format(StringDecoder2.GetString(1580287097), new object[]
        {
            ValueConverter5.FormatFloatClamped(matrix.GetA()),
            ValueConverter5.FormatFloatClamped(matrix.GetB()),
            ValueConverter5.FormatFloatClamped(matrix.GetC()),
            ValueConverter5.FormatFloatClamped(matrix.GetD()),
            ValueConverter5.FormatFloatClamped(matrix.GetE()),
            ValueConverter5.FormatFloatClamped(matrix.GetF())
        });
        WriteAttributeString(name, val);
    }
}
