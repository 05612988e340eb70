/*
 * Writes typed values as XML attributes. Each value is first turned into text with ValueConverter6
 * helpers and, where needed, a decoded format string, then passed to the inherited WriteAttribute.
 * It also filters text nodes down to characters that XML allows.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

internal sealed class CharacterListFilter : XmlDocumentWriter2
{
    public void WriteDouble(string name, double value)
    {
        WriteAttribute(name, ValueConverter6.FormatDoubleThree(value));
    }
    public void WriteFloat(string name, float value)
    {
        WriteAttribute(name, ValueConverter6.FormatFloatTwo(value));
    }
    public void WriteColor(string name, Color value)
    {
        // ToArgb packs the colour into one 32-bit integer, so the alpha channel is kept along with
        // red, green and blue.
        WriteAttribute(name, string.Format(StringDecoder2.GetString(1580669058), ValueConverter6.FormatIntegerEleven(value.ToArgb())));
    }
    public void WriteFloatPair(string name, float first, float second)
    {
        string formatted = string.Format(StringDecoder2.GetString(1580242607), (object)ValueConverter6.FormatFloatThree(first), (object)ValueConverter6.FormatFloatThree(second));

        WriteAttribute(name, formatted);
    }
    public void WriteRectangle(string name, RectangleF value)
    {
        string formatted = string.Format(StringDecoder2.GetString(1580242621), new object[] { ValueConverter6.FormatFloatThree(value.X), ValueConverter6.FormatFloatThree(value.Y), ValueConverter6.FormatFloatThree(value.Width), ValueConverter6.FormatFloatThree(value.Height) });

        WriteAttribute(name, formatted);
    }
    public void WriteMatrix(string name, IPathBuilder4 value)
    {
        // The six parts go into the format string by index, in this order: X, Y, width, height,
        // radius, angle.
        string formatted = string.Format(
            StringDecoder2.GetString(1580287097),
            new object[] { ValueConverter6.FormatFloatThree(value.GetX()), ValueConverter6.FormatFloatThree(value.GetY()), ValueConverter6.FormatFloatThree(value.GetWidth()), ValueConverter6.FormatFloatThree(value.GetHeight()), ValueConverter6.FormatFloatThree(value.GetRadius()), ValueConverter6.FormatFloatThree(value.GetAngle()) }
        );

        WriteAttribute(name, formatted);
    }
    public IList<TextNode> FilterCharacters(IList<TextNode> nodes)
    {
        // Each node's code is cast to char and tested with IsXmlChar. A new list is returned and
        // the input is left unchanged, so an empty input gives an empty list.
        return nodes.Where(node => XmlDocumentWriter2.IsXmlChar((char)TextNode.NodeAccessors.GetCodeOf(node))).ToList();
    }
}
