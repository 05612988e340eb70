/*
 * Builds a text block from one XML element by reading four child elements whose names come from
 * StringTable5: the text, a font name, a color and a format, each kept as the child's raw inner
 * text. Attributes of the element are not read, and unknown children are skipped.
 */
using System;

internal sealed class TextBlock4
{
    private string text;

    private string fontName;

    private string color;

    private string format;

    internal string GetText()
    {
        return this.text;
    }

    internal void SetText(string value)
    {
        this.text = value;
    }

    internal string GetFontName()
    {
        return this.fontName;
    }

    internal void SetFontName(string value)
    {
        this.fontName = value;
    }

    internal string GetColor()
    {
        return this.color;
    }

    internal void SetColor(string value)
    {
        this.color = value;
    }

    internal string GetFormat()
    {
        return this.format;
    }

    internal void SetFormat(string value)
    {
        this.format = value;
    }

    /// <summary>
    /// Fields for children that are absent stay null.
    /// </summary>
    internal static TextBlock4 Parse(System.Xml.XmlNode node)
    {
        var result = new TextBlock4();
        ParseChildren(node, result);
        return result;
    }

    private static void ParseChildren(System.Xml.XmlNode node, TextBlock4 block)
    {
        // A repeated child overwrites the earlier one, so the last occurrence wins.
        foreach (System.Xml.XmlNode childNode in node.ChildNodes)
        {
            if (childNode.LocalName.Equals(StringTable5.Lookup(-844455459), StringComparison.OrdinalIgnoreCase))
            {
                // InnerText joins the text of all descendants, so markup nested inside the child
                // is flattened into one string.
                block.SetText(childNode.InnerText);
            }
            else if (childNode.LocalName.Equals(StringTable5.Lookup(-844455445), StringComparison.OrdinalIgnoreCase))
            {
                block.SetFontName(childNode.InnerText);
            }
            else if (childNode.LocalName.Equals(StringTable5.Lookup(-844455546), StringComparison.OrdinalIgnoreCase))
            {
                block.SetColor(childNode.InnerText);
            }
            else if (childNode.LocalName.Equals(StringTable5.Lookup(-845035692), StringComparison.OrdinalIgnoreCase))
            {
                block.SetFormat(childNode.InnerText);
            }
        }
    }
}
