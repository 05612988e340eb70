/*
 * Builds span markup for styled text. Two methods assemble strings directly from a fragment, a
 * point size, a font name and an RGB colour. ApplyRichTextStyle instead parses the markup as XML
 * and maps a character range of its plain text onto the text nodes it covers. It splits each
 * covered node so that only the middle part gets the new style, keeping its style in a
 * __dranezo_helper_rtf_style attribute, then joins neighbouring spans with equal styles before
 * serialising. Private CSS helpers pass style text around as semicolon-separated name:value pairs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Xml;
using DraneZo.Annotations;

/// <summary>
/// Provides helper methods that apply rich text styling to span based markup fragments.
/// </summary>
internal sealed class RichTextHelper
{
    /// <summary>
    /// Wraps the specified fragment into a styled background span and styles the selected range.
    /// </summary>
    internal static string WrapSpanWithStyle(string fragment, int highlightStart, int highlightEnd, RichTextFontStyles styles, double paddingFactor, string fontName, Color backColor)
    {
        // Only the end is clamped. highlightStart must lie between 0 and the clamped end, or
        // Substring throws.
        if (highlightEnd > fragment.Length)
        {
            highlightEnd = fragment.Length;
        }
        string text = "#";
        // Each channel becomes two uppercase hex digits and alpha is not written. For example,
        // R=255, G=0, B=16 gives "#FF0010".
        string text2 = backColor.R.ToString("X2");
        string text3 = backColor.G.ToString("X2");
        string text4 = backColor.B.ToString("X2");
        string text5 = text + text2 + text3 + text4;
        // For "Hello world" with start 6 and end 11, the styled part is "world", the prefix is
        // "Hello " and the suffix is empty.
        string tagName = fragment.Substring(highlightStart, highlightEnd - highlightStart);
        string text6 = fragment.Substring(0, highlightStart);
        string text7 = fragment.Substring(highlightEnd);
        string text8 = "<span style=\"";
        // Each flag is tested on its own. With no flags set the inner span becomes an empty style
        // attribute.
        if ((styles & RichTextFontStyles.Bold) == RichTextFontStyles.Bold)
        {
            text8 += "font-weight: bold; ";
        }
        if ((styles & RichTextFontStyles.Italic) == RichTextFontStyles.Italic)
        {
            text8 += "font-style: italic; ";
        }
        if ((styles & RichTextFontStyles.Underline) == RichTextFontStyles.Underline)
        {
            text8 += "text-decoration: underline; ";
        }
        text8 += "\">";
        // paddingFactor.ToString() follows the current culture, so the point size may be written
        // with a comma as the decimal separator.
        string text9 = "<span style=\"font-size:" + paddingFactor.ToString() + "pt; color:" + text5 + "; font-family:" + fontName + "\">";
        // The outer span holds the prefix, the inner styled span around the highlighted part, and
        // the suffix, in that order.
        return "" + text9 + "" + text6 + "" + text8 + "" + tagName + "</span>" + text7 + "</span>";
    }

    /// <summary>
    /// Creates a span fragment with the supplied colour, font and optional styling.
    /// </summary>
    internal static string WrapWithFont(string fragment, RichTextFontStyles styles, double paddingFactor, string fontName, Color backColor)
    {
        // The colour is written as in WrapSpanWithStyle: #RRGGBB with alpha dropped.
        string text = "#";
        string text2 = backColor.R.ToString("X2");
        string text3 = backColor.G.ToString("X2");
        string text4 = backColor.B.ToString("X2");
        string text5 = text + text2 + text3 + text4;
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.Append("font-size:" + paddingFactor.ToString() + "pt;");
        stringBuilder.Append("color:" + text5 + ";");
        stringBuilder.Append("font-family:" + fontName + ";");
        if ((styles & RichTextFontStyles.Bold) == RichTextFontStyles.Bold)
        {
            stringBuilder.Append("font-weight: bold; ");
        }
        if ((styles & RichTextFontStyles.Italic) == RichTextFontStyles.Italic)
        {
            stringBuilder.Append("font-style: italic; ");
        }
        if ((styles & RichTextFontStyles.Underline) == RichTextFontStyles.Underline)
        {
            stringBuilder.Append("text-decoration: underline; ");
        }
        // The fragment is placed between the tags as given.
        return "<span style=\"" + stringBuilder.ToString() + "\">" + fragment + "</span>";
    }

    /// <summary>
    /// Applies rich text formatting to the provided XML fragment positioned by index.
    /// </summary>
    internal static string ApplyRichTextStyle(string value, int start, int end, RichTextFontStyles styles)
    {
        try
        {
            // The check looks for the exact text "<span>", so markup whose spans all carry
            // attributes still gets an extra wrapper. The wrapper gives LoadXml a single root
            // element.
            if (!value.Contains("<span>"))
            {
                string newValue = "<span>" + value + "</span>";
                value = newValue;
            }
            string text = MarkupNormalizer.geym(value);
            XmlDocument doc = new XmlDocument();
            // PreserveWhitespace keeps whitespace text so that InnerText offsets line up with the
            // text nodes that CollectTextSpans walks.
            doc.XmlResolver = null;
            doc.PreserveWhitespace = true;
            doc.LoadXml(text);
            // The root style is read before any edits and serves as the fallback for split spans
            // that carry no style of their own.
            string initialStyle = GetRootStyle(doc);
            string text2 = doc.InnerText;
            // Out-of-range positions are clamped to the text. For a length of 10, start -3 and end
            // 50 become 0 and 10, while start 5 and end 2 become 5 and 5, which returns early.
            start = Math.Max(0, Math.Min(start, text2.Length));
            end = Math.Max(start, Math.Min(end, text2.Length));
            if (start >= end)
            {
                // The early return, like the XmlException path, gives back value after any
                // wrapping, not the caller's original string.
                return value;
            }
            // All affected nodes are collected before any is changed, because ApplyStyleToNode
            // removes and replaces nodes in the tree.
            List<NodeSpan> list = CollectTextSpans(doc, start, end);
            foreach (var item in list)
            {
                ApplyStyleToNode(doc, item.Node, item.Start, item.End, styles, initialStyle);
            }
            MergeAdjacentSpans(doc);
            return StripHelperAttributes(doc.OuterXml);
        }
        catch (XmlException)
        {
            return value;
        }
    }

    /// <summary>
    /// Removes helper-generated attributes from a string.
    /// </summary>
    private static string StripHelperAttributes(string input)
    {
        string text = input;
        // Only this exact attribute with the value "0" is removed. The __dranezo_helper_rtf_style
        // attributes stay in the returned markup.
        string result = text.Replace(" __dranezo_helper_rtf_lvl=\"0\"", string.Empty);
        return result;
    }

    /// <summary>
    /// Collects all text nodes overlapped by a range.
    /// </summary>
    private static List<NodeSpan> CollectTextSpans(XmlDocument doc, int start, int end)
    {
        List<NodeSpan> list = new List<NodeSpan>();
        // num is the offset, in the concatenated text, of the first character of the current node.
        int num = 0;
        XmlNodeList xmlNodeList = doc.SelectNodes("//text()");
        IEnumerator enumerator = xmlNodeList.GetEnumerator();
        IDisposable disposable;
        try
        {
            while (enumerator.MoveNext())
            {
                XmlNode xmlNode = (XmlNode)enumerator.Current;
                int length = xmlNode.Value.Length;
                // Take text nodes "Hello " and "world" with the range 4 to 8. The first node
                // yields offsets 4 to 6 ("o "). The second starts at 6 and yields 0 to 2 ("wo").
                // num then reaches 11, which is at least 8, so the loop stops.
                if (num + length >= start && num <= end)
                {
                    int num2 = Math.Max(start - num, 0);
                    int num3 = Math.Min(end - num, length);
                    // Nodes that only touch the range pass the inclusive test above but produce a
                    // zero-length piece, and are skipped here.
                    if (num2 < num3)
                    {
                        list.Add(new NodeSpan
                        {
                            Node = xmlNode,
                            Start = num2,
                            End = num3
                        });
                    }
                }
                num += length;
                if (num >= end)
                {
                    break;
                }
            }
            return list;
        }
        finally
        {
            if ((disposable = (enumerator as IDisposable)) != null)
            {
                disposable.Dispose();
            }
        }
    }

    /// <summary>
    /// Retrieves the style applied directly on the root span.
    /// </summary>
    private static string GetRootStyle(XmlDocument doc)
    {
        XmlElement xmlElement = doc.SelectSingleNode("/span") as XmlElement;
        if (xmlElement != null)
        {
            // GetAttribute returns an empty string when the attribute is absent. Null is returned
            // only when the document element is not a span.
            return xmlElement.GetAttribute("__dranezo_helper_rtf_style");
        }
        return null;
    }

    /// <summary>
    /// Splits a specific text node so that only the intersecting part carries the requested style.
    /// </summary>
    private static void ApplyStyleToNode(XmlDocument doc, XmlNode node, int localStart, int localEnd, RichTextFontStyles styles, string initialStyle)
    {
        // Text nodes of other node types, such as whitespace or CDATA, are left unstyled.
        if (node.NodeType != XmlNodeType.Text)
        {
            return;
        }
        string value = node.Value;
        if (string.IsNullOrEmpty(value) || localStart >= value.Length || localEnd > value.Length || localStart >= localEnd)
        {
            return;
        }
        string leftValue = value.Substring(0, localStart);
        string tagName = value.Substring(localStart, localEnd - localStart);
        string rightValue = value.Substring(localEnd);
        // The parent element is replaced as a whole. The text must therefore sit in an element
        // whose own parent is also an element.
        XmlElement xmlElement = (XmlElement)node.ParentNode;
        XmlElement xmlElement2 = (XmlElement)xmlElement.ParentNode;
        // The sibling is captured before removal and used as the insertion anchor. With a null
        // anchor, InsertBefore appends, so the left, middle and right pieces end up in order at
        // the old position.
        XmlNode nextSibling = xmlElement.NextSibling;
        string text = xmlElement.GetAttribute("__dranezo_helper_rtf_style");
        if (string.IsNullOrEmpty(text))
        {
            text = initialStyle;
        }
        if (!string.IsNullOrEmpty(text))
        {
            text = text.TrimEnd(';');
        }
        // Removing the parent also takes out any other children it held, and any of its other
        // attributes. Only the pieces of this text node are put back.
        xmlElement.RemoveChild(node);
        xmlElement2.RemoveChild(xmlElement);
        if (!string.IsNullOrEmpty(leftValue))
        {
            XmlElement xmlElement3 = doc.CreateElement("span");
            // The left and right pieces keep the old style, with its trailing semicolon trimmed.
            xmlElement3.SetAttribute("__dranezo_helper_rtf_style", text);
            xmlElement3.InnerText = leftValue;
            xmlElement2.InsertBefore(xmlElement3, nextSibling);
        }
        if (!string.IsNullOrEmpty(tagName))
        {
            XmlElement xmlElement4 = doc.CreateElement("span");
            string text2;
            // Take an old style of "color:#FF0000;font-weight:bold" with Italic requested. Without
            // ClearExisting the middle keeps all three declarations. With ClearExisting the colour
            // is dropped, leaving font-weight and font-style.
            if ((styles & RichTextFontStyles.ClearExisting) == RichTextFontStyles.ClearExisting)
            {
                text2 = MergeStyles(FilterStyleRules(text), StylesToCss(styles));
            }
            else
            {
                text2 = MergeStyles(text, StylesToCss(styles));
            }
            // When the merged style is empty, the middle span gets no attribute, so
            // MergeAdjacentSpans will not select it.
            if (!string.IsNullOrEmpty(text2))
            {
                xmlElement4.SetAttribute("__dranezo_helper_rtf_style", text2);
            }
            xmlElement4.InnerText = tagName;
            xmlElement2.InsertBefore(xmlElement4, nextSibling);
        }
        if (!string.IsNullOrEmpty(rightValue))
        {
            XmlElement xmlElement5 = doc.CreateElement("span");
            xmlElement5.SetAttribute("__dranezo_helper_rtf_style", text);
            xmlElement5.InnerText = rightValue;
            xmlElement2.InsertBefore(xmlElement5, nextSibling);
        }
    }

    /// <summary>
    /// Extracts the style rules that are kept when existing styling is cleared.
    /// </summary>
    private static string FilterStyleRules(string style)
    {
        if (string.IsNullOrEmpty(style))
        {
            return string.Empty;
        }
        List<string> list = new List<string>();
        string[] array = style.Split(';');
        foreach (string text in array)
        {
            // Matching is on the raw segment text, and kept segments are not trimmed.
            if (text.Contains("text-decoration:") || text.Contains("font-size:") || text.Contains("font-weight:") || text.Contains("font-style:"))
            {
                list.Add(text);
            }
        }
        return string.Join(";", list);
    }

    /// <summary>
    /// Merges two CSS declarations with child-specific styles taking precedence.
    /// </summary>
    private static string MergeStyles(string parentStyle, string childStyle)
    {
        // An empty child returns the parent text unchanged, without reparsing it.
        if (string.IsNullOrEmpty(childStyle))
        {
            return parentStyle;
        }
        if (string.IsNullOrEmpty(parentStyle))
        {
            return childStyle;
        }
        Dictionary<string, string> dictionary = ParseStyle(parentStyle);
        Dictionary<string, string> dictionary2 = ParseStyle(childStyle);
        foreach (KeyValuePair<string, string> item in dictionary2)
        {
            // Child declarations overwrite parent ones with the same property name.
            dictionary[item.Key] = item.Value;
        }
        StringBuilder stringBuilder = new StringBuilder();
        foreach (KeyValuePair<string, string> item2 in dictionary)
        {
            if (stringBuilder.Length > 0)
            {
                stringBuilder.Append(';');
            }
            // Output is rebuilt as "name:value" pairs joined by ';', with no spaces.
            stringBuilder.Append(item2.Key).Append(':').Append(item2.Value);
        }
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Parses CSS style text into a dictionary keyed by property name.
    /// </summary>
    private static Dictionary<string, string> ParseStyle(string style)
    {
        Dictionary<string, string> dictionary = new Dictionary<string, string>();
        if (string.IsNullOrEmpty(style))
        {
            return dictionary;
        }
        string[] array = style.Split(';');
        foreach (string text in array)
        {
            int num = text.IndexOf(':');
            // A segment needs a non-empty part before the colon and at least one character after
            // it, so "color:" is dropped. A name that trims to empty is skipped below, and a later
            // duplicate name overwrites an earlier one.
            if (num > 0 && num < text.Length - 1)
            {
                string text2 = text.Substring(0, num).Trim();
                string text3 = text.Substring(num + 1).Trim();
                if (!string.IsNullOrEmpty(text2))
                {
                    dictionary[text2] = text3;
                }
            }
        }
        return dictionary;
    }

    /// <summary>
    /// Removes empty spans and merges adjacent spans with identical style strings.
    /// </summary>
    private static void MergeAdjacentSpans(XmlDocument doc)
    {
        // Only spans that carry the style attribute are visited.
        XmlNodeList xmlNodeList = doc.SelectNodes("//span[@__dranezo_helper_rtf_style]");
        IEnumerator enumerator = xmlNodeList.GetEnumerator();
        IDisposable disposable;
        try
        {
            while (enumerator.MoveNext())
            {
                XmlElement xmlElement = (XmlElement)enumerator.Current;
                if (string.IsNullOrEmpty(xmlElement.InnerText))
                {
                    xmlElement.ParentNode.RemoveChild(xmlElement);
                    continue;
                }
                // A text node directly after the span stops merging, because only an element
                // sibling is compared.
                if (!(xmlElement.NextSibling is XmlElement xmlElement2))
                {
                    continue;
                }
                while (xmlElement2 != null && xmlElement2.Name == "span" && xmlElement.GetAttribute("__dranezo_helper_rtf_style") == xmlElement2.GetAttribute("__dranezo_helper_rtf_style"))
                {
                    // Setting InnerText replaces the span's content with plain text, so any child
                    // elements of the merged spans are flattened.
                    xmlElement.InnerText += xmlElement2.InnerText;
                    xmlElement.ParentNode.RemoveChild(xmlElement2);
                    xmlElement2 = xmlElement.NextSibling as XmlElement;
                }
            }
        }
        finally
        {
            if ((disposable = (enumerator as IDisposable)) != null)
            {
                disposable.Dispose();
            }
        }
    }

    /// <summary>
    /// Converts rich text styles enumeration into CSS declarations.
    /// </summary>
    private static string StylesToCss(RichTextFontStyles styles)
    {
        List<string> list = new List<string>();
        if ((styles & RichTextFontStyles.Bold) == RichTextFontStyles.Bold)
        {
            list.Add("font-weight:bold");
        }
        if ((styles & RichTextFontStyles.Italic) == RichTextFontStyles.Italic)
        {
            list.Add("font-style:italic");
        }
        if ((styles & RichTextFontStyles.Underline) == RichTextFontStyles.Underline)
        {
            list.Add("text-decoration:underline");
        }
        // No flags yields an empty string, and MergeStyles then returns the existing style
        // unchanged. Bold together with Underline yields
        // "font-weight:bold;text-decoration:underline".
        if (list.Count <= 0)
        {
            return string.Empty;
        }
        return string.Join(";", list);
    }

    /// <summary>
    /// Part of a text node that lies within a styled range.
    /// </summary>
    private struct NodeSpan
    {
        public XmlNode Node;

        /// <summary>
        /// Start and End are offsets within Node.Value. Start is inclusive and End is exclusive.
        /// </summary>
        public int Start;

        public int End;
    }
}
