using System;
using System.Xml;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Globalization;
using System.Text;
using DraneZo.Annotations;

/// <summary>
/// Applies formatting to rich text (RTF) XML content
/// </summary>
internal sealed class RichTextStyler
{
    /// <summary>
    /// Wraps a textual range of a string with styled span markup.
    /// </summary>
    /// <param name="text">The source text.</param>
    /// <param name="start">The index of the first character to format.</param>
    /// <param name="end">The index of a character on which a formatting should be ended (the character is not included for formatting).</param>
    /// <param name="style">The font style to apply.</param>
    /// <param name="fontSize">The font size.</param>
    /// <param name="fontFamily">The font family.</param>
    /// <param name="color">The text color.</param>
    /// <returns>A markup string where the range is wrapped with the style.</returns>
    internal static string WrapStyledRange(string text, int start, int end, RichTextFontStyles style, double fontSize, string fontFamily, Color color)
    {
        // Only the upper bound is clamped. A negative start, or a start beyond end, makes
        // Substring throw ArgumentOutOfRangeException.
        if (end > text.Length)
        {
            end = text.Length;
        }

        string colorString = FormatColor(color);

        string middle = text.Substring(start, end - start);
        string before = text.Substring(0, start);
        string after = text.Substring(end);

        string fontStyle = StringDecoder2.GetString(1581163808);
        if ((style & RichTextFontStyles.Bold) == RichTextFontStyles.Bold)
            fontStyle += StringDecoder2.GetString(1580689931);

        if ((style & RichTextFontStyles.Italic) == RichTextFontStyles.Italic)
            fontStyle += StringDecoder2.GetString(1580690016);

        if ((style & RichTextFontStyles.Underline) == RichTextFontStyles.Underline)
            fontStyle += StringDecoder2.GetString(1581163824);

        fontStyle += StringDecoder2.GetString(1580700880);

        // Formatting the size with InvariantCulture keeps a '.' decimal separator, e.g. 10.5
        // rather than 10,5, whatever the current culture.
        string outerStyle = StringDecoder2.GetString(1581163987) + fontSize.ToString(CultureInfo.InvariantCulture)
            + StringDecoder2.GetString(1581164021) + colorString
            + StringDecoder2.GetString(1580692965) + fontFamily
            + StringDecoder2.GetString(1580700880);

        // The text before the range sits inside the outer styled span. The range itself is nested
        // in an inner span carrying the font-style flags, and the text after it follows the inner
        // span's close.
        return StringDecoder2.GetString(1581163909) + outerStyle + StringDecoder2.GetString(1580706472) + before
            + StringDecoder2.GetString(1581163909) + fontStyle + StringDecoder2.GetString(1580706472) + middle
            + StringDecoder2.GetString(1581163928) + after + StringDecoder2.GetString(1581163928);
    }

    /// <summary>
    /// Builds a styled span tag for the whole text.
    /// </summary>
    /// <param name="text">The source text.</param>
    /// <param name="style">The font style to apply.</param>
    /// <param name="fontSize">The font size.</param>
    /// <param name="fontFamily">The font family.</param>
    /// <param name="color">The text color.</param>
    /// <returns>A markup string with the styled text.</returns>
    internal static string BuildStyledTag(string text, RichTextFontStyles style, double fontSize, string fontFamily, Color color)
    {
        string colorString = FormatColor(color);

        var builder = new StringBuilder();
        builder.Append(StringDecoder2.GetString(1580689988) + fontSize.ToString(CultureInfo.InvariantCulture) + StringDecoder2.GetString(1580727145));
        builder.Append(StringDecoder2.GetString(1581163950) + colorString + StringDecoder2.GetString(1580697006));
        builder.Append(StringDecoder2.GetString(1580690007) + fontFamily + StringDecoder2.GetString(1580697006));

        if ((style & RichTextFontStyles.Bold) == RichTextFontStyles.Bold)
            builder.Append(StringDecoder2.GetString(1580689931));

        if ((style & RichTextFontStyles.Italic) == RichTextFontStyles.Italic)
            builder.Append(StringDecoder2.GetString(1580690016));

        if ((style & RichTextFontStyles.Underline) == RichTextFontStyles.Underline)
            builder.Append(StringDecoder2.GetString(1581163824));

        return StringDecoder2.GetString(1581163965) + builder.ToString() + StringDecoder2.GetString(1580708027) + text + StringDecoder2.GetString(1581163928);
    }

    /// <summary>
    /// Formats a color as a hexadecimal string.
    /// </summary>
    private static string FormatColor(Color color)
    {
        // All three channels use the same format string, in R, G, B order.
        string format = StringDecoder2.GetString(1580466581);
        return StringDecoder2.GetString(1580711850)
            + color.R.ToString(format)
            + color.G.ToString(format)
            + color.B.ToString(format);
    }

    /// <summary>
    /// Applies styles to specified part of rich text that corresponds to desired textual range.
    /// </summary>
    /// <param name="richTextStr">The rich text string.</param>
    /// <param name="textBegin">The index of the first character to format</param>
    /// <param name="nonIncludedEnd">The index of a character on which a formatting should be ended (the character is not included for formatting)</param>
    /// <param name="textStringFormat">The style to apply.</param>
    /// <returns>A rich text string where date have been updated with applied styles if applicable.</returns>
    internal static string ApplyStyleToXml(string richTextStr, int textBegin, int nonIncludedEnd, RichTextFontStyles textStringFormat)
    {
        XmlDocument doc = null;
        string content = null;

        try
        {
            // A string with no space cannot hold an XML declaration or a namespaced root, so it is
            // treated as bare span content and wrapped in an XHTML body that also binds the xfa
            // prefix. The wrapped form is what the early return and the XmlException path hand
            // back.
            if (!richTextStr.Contains(" "))
            {
                richTextStr = @"<?xml version=""1.0"" encoding=""UTF-8""?>"
                    + @"<body xmlns=""http://www.w3.org/1999/xhtml"" xmlns:xfa=""http://www.xfa.org/schema/xfa-data/1.0/"">" + richTextStr + "</body>";
            }

            var innerTextNode = XmlFormatter.FormatXml(richTextStr);
            doc = new XmlDocument();
            doc.PreserveWhitespace = true;
            doc.LoadXml(innerTextNode);
            string defaultFormatStyle = GetDefaultFormatStyle(doc);

            var fullText = doc.InnerText;

            // The range is clamped to the document text. With a length of 10, begin -3 and end 50
            // become 0 and 10. Begin 8 with end 5 becomes 8..8, which is empty and returns
            // unchanged.
            textBegin = Math.Max(0, Math.Min(textBegin, fullText.Length));
            nonIncludedEnd = Math.Max(textBegin, Math.Min(nonIncludedEnd, fullText.Length));
            if (textBegin >= nonIncludedEnd) return richTextStr;

            // All matching text nodes are collected before any is changed. FormatNodeRange
            // detaches each node and its span, so editing the tree while walking the XPath result
            // could skip nodes or visit detached ones.
            foreach (var span in FindNodesInRange(
                         doc,
                         textBegin,
                         nonIncludedEnd))
            {
                FormatNodeRange(
                    doc,
                    span.Node,
                    span.Start,
                    span.End,
                    textStringFormat, defaultFormatStyle);
            }

            UnifyAdjacentSpans(doc);
            // Serialising adds the xfa namespace declaration. RemovexmlnsXfa strips exactly that
            // attribute text, and any other spelling of it stays.
            content = RemovexmlnsXfa(doc.OuterXml);
        }
        catch (XmlException)
        {
            // On malformed XML the input is returned as it stands at this point, including the
            // body wrapper when one was added above.
            content = richTextStr;
        }

        return content;
    }

    /// <summary>
    /// Searches for text node with xml-tags by textual position.
    /// </summary>
    /// <param name="doc">A parent XmlDocument.</param>
    /// <param name="textBegin">The index of the first character to find.</param>
    /// <param name="nonIncludedEnd">The position of character on which a search should be ended (the character is not included).</param>
    /// <returns>A list of suitable nodes with indexes of a textual segment that relates with each node.</returns>
    private static List<TextSpan> FindNodesInRange(
XmlDocument doc,
int textBegin,
int nonIncludedEnd)
    {
        var result = new List<TextSpan>();
        int globalIndex = 0;

        foreach (XmlNode textNode in doc.SelectNodes("//text()"))
        {
            int nodeLength = textNode.Value.Length;

            // Check if this text node intersects with the target range
            if (globalIndex + nodeLength >= textBegin && globalIndex <= nonIncludedEnd)
            {
                // Calculate the portion of this node that needs formatting
                int localStart = Math.Max(textBegin - globalIndex, 0);
                int localEnd = Math.Min(nonIncludedEnd - globalIndex, nodeLength);

                if (localStart < localEnd)
                {
                    TextSpan span = default(TextSpan);
                    span.Node = textNode;
                    span.Start = localStart;
                    span.End = localEnd;
                    result.Add(span);
                }
            }

            globalIndex += nodeLength;

            // Stop if we've passed the target range
            if (globalIndex >= nonIncludedEnd)
                break;
        }

        return result;
    }

    /// <summary>
    /// Gets a style information from a rich text.
    /// </summary>
    /// <param name="doc">An xml document that relates with a rich text content.</param>
    /// <returns>A default style string.</returns>
    private static string GetDefaultFormatStyle(XmlDocument doc)
    {
        // The first div/span style serves as the fallback for spans that have no style of their
        // own. The method returns null when no such span exists.
        if (doc.SelectSingleNode("//xfa:div/xfa:span", CreateNamespaceManager(doc)) is XmlElement span)
        {
            return span.GetAttribute("style");
        }

        return null;
    }

    /// <summary>
    /// Applying formatting to a text node
    /// </summary>
    private static void FormatNodeRange(
XmlDocument doc,
XmlNode textNode,
int startInNode,
int endInNode,
RichTextFontStyles richTextStyle, string defaultNodeStyle)
    {
        // Only work with text nodes
        if (textNode.NodeType != XmlNodeType.Text)
            return;

        string text = textNode.Value;

        // A node with an empty range, or with offsets past its text, is left untouched.
        if (string.IsNullOrEmpty(text) ||
            startInNode >= text.Length ||
            endInNode > text.Length ||
            startInNode >= endInNode)
            return;

        // Split text into three parts
        string before = text.Substring(0, startInNode);
        string middle = text.Substring(startInNode, endInNode - startInNode);
        string after = text.Substring(endInNode);

        // This assumes the text node's parent is an element and, when it is a span holding only
        // this node, that the span's parent is an element too (the paragraph). Otherwise the casts
        // throw InvalidCastException, which is not caught by ApplyStyleToXml.
        XmlElement originalSpan =
        (XmlElement)textNode.ParentNode;
        // When the text node is the only child of a span, the span is replaced. Otherwise the new
        // spans replace the text node alone inside its parent.
        bool ownSpan = originalSpan.LocalName == "span" && originalSpan.ChildNodes.Count == 1;
        XmlElement paragraph = ownSpan
            ? (XmlElement)originalSpan.ParentNode
            : originalSpan;
        // The next sibling is captured before the span or text node is removed so the new spans
        // are inserted at its old position. When it is null, InsertBefore appends the spans at
        // the end of the parent.
        XmlNode originalNext = ownSpan ? originalSpan.NextSibling : textNode.NextSibling;

        string spanStyle = originalSpan.LocalName == "span"
            ? originalSpan.GetAttribute("style")
            : null;

        // если span без style → берём стиль абзаца
        if (string.IsNullOrEmpty(spanStyle))
        {
            // A span with no style takes the first div/span style of the document. That style may
            // also be null, and then before and after get an empty style attribute.
            spanStyle = defaultNodeStyle;
        }

        // убираем завершающий ';'
        if (!string.IsNullOrEmpty(spanStyle))
        {
            // A trailing ';' is stripped, so the before and after spans carry the style without an
            // empty final declaration.
            spanStyle = spanStyle.TrimEnd(';');
        }

        // remove original text node
        originalSpan.RemoveChild(textNode);
        if (ownSpan)
            paragraph.RemoveChild(originalSpan);

        // Create new spans for each part

        // Part before format
        if (!string.IsNullOrEmpty(before))
        {
            var beforeNode = doc.CreateElement("span", paragraph.NamespaceURI);
            beforeNode.SetAttribute("style", spanStyle);
            beforeNode.InnerText = before;
            paragraph.InsertBefore(beforeNode, originalNext);
        }

        // Format part
        if (!string.IsNullOrEmpty(middle))
        {
            var middleNode = doc.CreateElement("span", paragraph.NamespaceURI);

            string style;
            // ClearExisting keeps only the weight, style, decoration and family declarations of
            // the old style, so size and colour are dropped. The requested flags then override
            // what is kept.
            if ((richTextStyle & RichTextFontStyles.ClearExisting) == RichTextFontStyles.ClearExisting)
            {
                style = MergeStyles(
        ExtractTextDecoration(spanStyle),
        FormatStyleString(richTextStyle));
            }
            else
            {
                style = MergeStyles(
        spanStyle,
        FormatStyleString(richTextStyle));
            }

            if (!string.IsNullOrEmpty(style))
            {
                middleNode.SetAttribute("style", style);
            }

            middleNode.InnerText = middle;
            paragraph.InsertBefore(middleNode, originalNext);
        }

        // After part
        if (!string.IsNullOrEmpty(after))
        {
            var afterNode = doc.CreateElement("span", paragraph.NamespaceURI);
            afterNode.SetAttribute("style", spanStyle);
            afterNode.InnerText = after;
            paragraph.InsertBefore(afterNode, originalNext);
        }
    }

    /// <summary>
    /// Extracts only the retained style declarations from style string
    /// </summary>
    private static string ExtractTextDecoration(string styleString)
    {
        if (string.IsNullOrEmpty(styleString))
            return string.Empty;

        var parts = new List<string>();

        foreach (var part in styleString.Split(';'))
        {
            if (part.Contains("font-weight") ||
                part.Contains("font-style") ||
                part.Contains("text-decoration") ||
                part.Contains("font-family"))
            {
                parts.Add(part);
            }
        }

        return string.Join(";", parts);
    }

    /// <summary>
    /// Merge existing styles with new formatting styles
    /// </summary>
    private static string MergeStyles(string existingStyle, string newStyle)
    {

        if (string.IsNullOrEmpty(newStyle))
            return existingStyle;

        if (string.IsNullOrEmpty(existingStyle))
            return newStyle;

        var styleDict = ParseStyleString(existingStyle);
        var newStyleDict = ParseStyleString(newStyle);

        // Override existing styles with new ones
        foreach (var kvp in newStyleDict)
        {
            // Declarations in the new style win over old ones of the same name. For example,
            // "font-weight:normal;color:#000" merged with "font-weight:bold" gives
            // font-weight:bold and color:#000.
            styleDict[kvp.Key] = kvp.Value;
        }

        // Rebuild style string
        var builder = new StringBuilder();
        foreach (var kvp in styleDict)
        {
            if (builder.Length > 0)
                builder.Append(';');
            builder.Append(kvp.Key).Append(':').Append(kvp.Value);
        }

        return builder.ToString();
    }

    /// <summary>
    /// Parse style string into dictionary
    /// </summary>
    private static Dictionary<string, string> ParseStyleString(string styleString)
    {
        var styles = new Dictionary<string, string>();
        if (string.IsNullOrEmpty(styleString))
            return styles;

        foreach (string pair in styleString.Split(';'))
        {
            var colonIndex = pair.IndexOf(':');
            // A declaration is kept only if it has a name before the colon and at least one
            // character after it. A piece such as ":x", "a:" or an empty piece from a trailing ';'
            // is ignored. For a duplicate name, the last value wins.
            if (colonIndex > 0 && colonIndex < pair.Length - 1)
            {
                string name = pair.Substring(0, colonIndex).Trim();
                string value = pair.Substring(colonIndex + 1).Trim();

                if (!string.IsNullOrEmpty(name))
                    styles[name] = value;
            }
        }

        return styles;
    }

    /// <summary>
    /// Unifies similar adjacent tags.
    /// </summary>
    /// <param name="doc">An XmlDocument document which contains similar adjacent tags.</param>
    private static void UnifyAdjacentSpans(XmlDocument doc)
    {
        XmlElement span;
        XmlElement nextSibling;
        foreach (XmlElement current in doc.SelectNodes("//xfa:div/xfa:span", CreateNamespaceManager(doc)).Cast<XmlElement>().ToList())
        {
            span = current;
            if (span.ParentNode == null)
            {
                continue;
            }
            // Spans left with no text are dropped. Continue skips the merge check for the removed
            // node.
            if (string.IsNullOrEmpty(span.InnerText))
            {
                span.ParentNode.RemoveChild(span);
                continue;
            }
            nextSibling = span.NextSibling as XmlElement;
            if (nextSibling is null)
            {
                continue;
            }
            // Only the immediate next element is merged, in a single pass, so three equal adjacent
            // spans may not all collapse into one. Element names must be exactly "span", and the
            // style attributes must match as strings, with no normalisation.
            if (nextSibling.Name == "span" && span.GetAttribute("style") == nextSibling.GetAttribute("style"))
            {
                span.InnerText += nextSibling.InnerText;
                span.ParentNode.RemoveChild(nextSibling);
            }
        }
    }

    /// <summary>
    /// Format RichTextFontStyles into formatting styles
    /// </summary>
    private static string FormatStyleString(RichTextFontStyles style)
    {
        var parts = new List<string>();

        if ((style & RichTextFontStyles.Bold) == RichTextFontStyles.Bold)
            parts.Add("font-weight:bold");

        if ((style & RichTextFontStyles.Italic) == RichTextFontStyles.Italic)
            parts.Add("font-style:italic");

        if ((style & RichTextFontStyles.Underline) == RichTextFontStyles.Underline)
            parts.Add("text-decoration:underline");

        if (parts.Count > 0)
            return string.Join(";", parts);

        return string.Empty;
    }

    private static XmlNamespaceManager CreateNamespaceManager(XmlDocument doc)
    {
        var manager = new XmlNamespaceManager(doc.NameTable);
        manager.AddNamespace("xfa", "http://www.w3.org/1999/xhtml");
        return manager;
    }

    private static string RemovexmlnsXfa(string xmlWithXfaAttr)
    {
        var innerText = xmlWithXfaAttr.Replace("xmlns:xfa=\"http://www.xfa.org/schema/xfa-data/1.0/\"", string.Empty);
        return innerText;
    }

    private struct TextSpan
    {
        public XmlNode Node;
        public int Start;
        public int End;
    }
}
