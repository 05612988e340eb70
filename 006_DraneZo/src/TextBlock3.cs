/*
 * Builds a text block from one XML node: a matching child node is parsed into a brush, and a
 * matching attribute supplies the text. Parse creates the object, reads children first and
 * attributes second, and returns it.
 */
using System;
using System.Xml;

internal sealed class TextBlock3
{
    private Brush4 brush;
    private string text;

    internal Brush4 GetBrush() => brush;
    internal void SetBrush(Brush4 value) => brush = value;
    internal string GetText() => text;
    internal void SetText(string value) => text = value;

    internal static TextBlock3 Parse(XmlNode node)
    {
        TextBlock3 textShadowElement = new TextBlock3();
        ParseChildren(node, textShadowElement);
        ParseAttributes(node, textShadowElement);
        return textShadowElement;
    }

    private static void ParseChildren(XmlNode node, TextBlock3 textShadowElement)
    {
        foreach (XmlNode child in node.ChildNodes)
        {
            // Matching ignores case; when several children match, the last one's brush is kept.
            if (child.LocalName.Equals(StringTable5.Lookup(-845035848), StringComparison.OrdinalIgnoreCase))
            {
                textShadowElement.SetBrush(Brush4.fivi(child));
            }
        }
    }

    private static void ParseAttributes(XmlNode node, TextBlock3 textShadowElement)
    {
        foreach (XmlAttribute attribute in node.Attributes)
        {
            // The text is stored as given; when no attribute matches, it stays null.
            if (attribute.LocalName.Equals(StringTable5.Lookup(-844739806), StringComparison.OrdinalIgnoreCase))
            {
                textShadowElement.SetText(attribute.Value);
            }
        }
    }
}
