/*
 * Turns a markup string into a flat list of SettingsMap style nodes. ParseMarkup loads the string
 * and hands each child of the document element to ProcessNode, which recurses through elements.
 * Each XML node gets a SettingsMap built over its parent's map by createNodeFromXmlNode, which
 * applies tag-specific settings and then readNodeStyle for the attributes. Only text nodes,
 * image-tag elements and empty elements carrying Colspan are appended to the output, in document
 * order. Any exception during the walk is swallowed, so the list keeps whatever was added before
 * the failure.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

internal sealed class PropertyParser2
{
    /// <summary>
    /// This function parses gradient step formatting.
    /// </summary>
    static void linear_gradient(string formatting, SettingsMap currStyle)
    {
        // Tokens must come in keyword/length pairs: "k1 10 k2 20" gives four tokens and two pairs,
        // while "k1 10 k2" gives three and the whole string is ignored. Runs of spaces produce no
        // empty tokens.
        string[] strKeys = formatting.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if ((strKeys.Length % 2) != 0)
            return;
        List<Weighted> axialSteps = new List<Weighted>();
        // Even indexes hold the keyword and the following odd index holds its length. A pair whose
        // keyword matches none of the four keys is skipped without error.
        for (int i = 0; i < strKeys.Length; i += 2)
        {
            string strKey = strKeys[i];
            if (strKey == StringDecoder2.GetString(1580725851))
            {
                axialSteps.Add(new Weighted(Weighted.WeightKind.Left, XmlContext.ParseLength(strKeys[i + 1])));
                continue;
            }
            if (strKey == StringDecoder2.GetString(1580718322))
            {
                axialSteps.Add(new Weighted(Weighted.WeightKind.Center, XmlContext.ParseLength(strKeys[i + 1])));
                continue;
            }
            if (strKey == StringDecoder2.GetString(1580719903))
            {
                axialSteps.Add(new Weighted(Weighted.WeightKind.Right, XmlContext.ParseLength(strKeys[i + 1])));
                continue;
            }
            if (strKey == StringDecoder2.GetString(1580449328))
            {
                axialSteps.Add(new Weighted(Weighted.WeightKind.None, XmlContext.ParseLength(strKeys[i + 1])));
                continue;
            }
        }

        // The setting is written only when at least one pair matched, so unmatched input leaves
        // any earlier value in place.
        if (axialSteps.Count > 0)
        {
            currStyle.Set(FormatKey.LinearGradientSteps, (PropertyValue3)axialSteps);
        }
    }

    /// <summary>
    /// This function parses an xml attribute collection and initializes current node style
    /// </summary>
    static void readNodeStyle(XmlAttributeCollection attrs, SettingsMap currStyle)
    {
        System.Globalization.CultureInfo ciClone = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.CurrentCulture.Clone();
        ciClone.NumberFormat.CurrencyDecimalSeparator = StringDecoder2.GetString(1580704052);

        foreach (XmlAttribute attr in attrs)
        {
            // Only the attribute matching this one name is parsed as a declaration list. Every
            // other attribute goes to the else branch below.
            if (attr.Name == StringDecoder2.GetString(1580698838))
            {
                #region Node Style
                if (!string.IsNullOrEmpty(attr.Value))
                {
                    // Empty segments, such as the one after a trailing semicolon, are skipped
                    // inside the loop.
                    string[] styles = attr.Value.Split(';');

                    for (int i = 0; i < styles.Length; i++)
                    {
                        string key = null;
                        string val = null;
                        string style = styles[i];
                        if (string.IsNullOrEmpty(style))
                            continue;
                        // The split uses the first colon only, so "a:b:c" yields key "a" and value
                        // "b:c". A segment with no colon is dropped.
                        int index = style.IndexOf(':');
                        if (index == -1)
                            continue;
                        // The same decoded substring is removed from key and value wherever it
                        // occurs, not just at the ends. A pair left empty afterwards is skipped on
                        // the next check.
                        key = style.Substring(0, index).Replace(StringDecoder2.GetString(1580706615), string.Empty);
                        val = style.Substring(index + 1, style.Length - index - 1).Replace(StringDecoder2.GetString(1580706615), string.Empty);
                        if (string.IsNullOrEmpty(key) || string.IsNullOrEmpty(val)) continue;
                        // Now check for the right token
                        switch (key.Length)
                        {
                            // Keys are bucketed by length and then by one character before the
                            // exact string comparison. The character test only narrows the
                            // candidates, and a key matching no bucket or comparison is silently
                            // ignored.
                            case 12:
                                char ch = key[0];
                                switch (ch)
                                {
                                    case 'm':
                                        if (key == StringDecoder2.GetString(1580725982))
                                            currStyle.Set(FormatKey.MarginRight, (PropertyValue3)XmlContext.ParseLength(val));
                                        break;
                                    case 't':
                                        if (key == StringDecoder2.GetString(1579561037))
                                            currStyle.Set(FormatKey.TextOffset, (PropertyValue3)XmlContext.ParseLength(val));
                                        break;
                                    case 'x':
                                        // When the key matches, the flag is always stored. It is
                                        // true only for a value equal to the decoded string,
                                        // ignoring case under the invariant culture, and false for
                                        // anything else.
                                        if (key == StringDecoder2.GetString(1579561376))
                                            currStyle.Set(FormatKey.CustomFlag, (PropertyValue3)val.Equals(StringDecoder2.GetString(1580272188), StringComparison.InvariantCultureIgnoreCase));
                                        break;
                                }
                                break;
                            case 11:
                                // Check the sixth character of the style name
                                ch = key[5];
                                // Index 5 is always in range because this bucket holds only
                                // 11-character keys. The other buckets read index 0, which is safe
                                // because empty keys were already skipped.
                                switch (ch)
                                {
                                    case 'f':
                                        // Every occurrence of a decoded substring is removed from
                                        // the family value before it is stored.
                                        if (key == StringDecoder2.GetString(1580726268))
                                            currStyle.Set(FormatKey.FontFamily, (PropertyValue3)val.Replace(StringDecoder2.GetString(1580704890), string.Empty));
                                        break;
                                    case 'h':
                                        if (key == StringDecoder2.GetString(1580725868))
                                            currStyle.Set(FormatKey.LineHeight, (PropertyValue3)XmlContext.ParseLength(val));
                                        break;
                                    case 'i':
                                        if (key == StringDecoder2.GetString(1580718091))
                                            currStyle.Set(FormatKey.TextIndent, (PropertyValue3)XmlContext.ParseLength(val));
                                        break;
                                    case 'n':
                                        if (key == StringDecoder2.GetString(1580725964))
                                            currStyle.Set(FormatKey.MarginLeft, (PropertyValue3)XmlContext.ParseLength(val));
                                        break;
                                    case 'w':
                                        if (key == StringDecoder2.GetString(1580726202))
                                        {
                                            // Only two exact, case-sensitive values set the
                                            // weight. Any other value leaves the map unchanged.
                                            if (val == StringDecoder2.GetString(1580671978))
                                                currStyle.Set(FormatKey.FontWeight, (PropertyValue3)EnumNameParser.FontWeight.Normal);
                                            else if (val == StringDecoder2.GetString(1580697670))
                                                currStyle.Set(FormatKey.FontWeight, (PropertyValue3)EnumNameParser.FontWeight.Bold);
                                        }
                                        break;
                                }
                                break;
                            case 9:
                                ch = key[0];
                                switch (ch)
                                {
                                    case 'f':
                                        if (key == StringDecoder2.GetString(1580726158))
                                            currStyle.Set(FormatKey.FontSize, (PropertyValue3)XmlContext.ParseLength(val));
                                        break;
                                    case 't':
                                        if (key == StringDecoder2.GetString(1579561054))
                                            linear_gradient(style.Substring(index + 1, style.Length - index - 1), currStyle);
                                        break;
                                }
                                break;
                            case 10:
                                ch = key[0];
                                switch (ch)
                                {
                                    case 'f':
                                        if (key == StringDecoder2.GetString(1580726174))
                                        {
                                            // Only two exact, case-sensitive values set the font
                                            // style. Others are ignored.
                                            if (val == StringDecoder2.GetString(1580671978))
                                                currStyle.Set(FormatKey.FontStyle, (PropertyValue3)EnumNameParser.FontStyle2.Normal);
                                            else if (val == StringDecoder2.GetString(1580697696))
                                                currStyle.Set(FormatKey.FontStyle, (PropertyValue3)EnumNameParser.FontStyle2.Italic);
                                        }
                                        break;
                                    case 'm':
                                        if (key == StringDecoder2.GetString(1580725995))
                                            currStyle.Set(FormatKey.MarginTop, (PropertyValue3)XmlContext.ParseLength(val));
                                        break;
                                    case 't':
                                        if (key == StringDecoder2.GetString(1580724533))
                                        {
                                            // Five exact, case-sensitive values map to alignments,
                                            // and any other value sets nothing. The first three
                                            // keys are the same decoded strings that
                                            // linear_gradient compares its keywords against.
                                            if (val == StringDecoder2.GetString(1580725851))
                                                currStyle.Set(FormatKey.TextAlignment, (PropertyValue3)EnumNameParser.TextAlignment.Left);
                                            else if (val == StringDecoder2.GetString(1580718322))
                                                currStyle.Set(FormatKey.TextAlignment, (PropertyValue3)EnumNameParser.TextAlignment.Center);
                                            else if (val == StringDecoder2.GetString(1580719903))
                                                currStyle.Set(FormatKey.TextAlignment, (PropertyValue3)EnumNameParser.TextAlignment.Right);
                                            else if (val == StringDecoder2.GetString(1580700866))
                                                currStyle.Set(FormatKey.TextAlignment, (PropertyValue3)EnumNameParser.TextAlignment.Justify);
                                            else if (val == StringDecoder2.GetString(1579561082))
                                                currStyle.Set(FormatKey.TextAlignment, (PropertyValue3)EnumNameParser.TextAlignment.JustifyAll);
                                        }
                                        break;
                                }
                                break;
                            case 13:
                                ch = key[0];
                                switch (ch)
                                {
                                    case 'm':
                                        if (key == StringDecoder2.GetString(1580725792))
                                            currStyle.Set(FormatKey.MarginBottom, (PropertyValue3)XmlContext.ParseLength(val));
                                        break;
                                    case 'x':
                                        if (key == StringDecoder2.GetString(1579561070))
                                            currStyle.Set(FormatKey.CustomIndex, (PropertyValue3)int.Parse(val));
                                        break;
                                }
                                break;
                            case 14:
                                if (key == StringDecoder2.GetString(1580724309))
                                {
                                    // The value is stored as the raw string, with no further
                                    // parsing.
                                    currStyle.Set(FormatKey.ExtraStyle, (PropertyValue3)val);
                                }
                                break;
                            case 6:
                                if (key == StringDecoder2.GetString(1580725805))
                                {
                                    currStyle.Set(FormatKey.Margin, (PropertyValue3)XmlContext.ParseLength(val));
                                }
                                break;
                            case 5:
                                // The value must start with a decoded prefix, and then all leading
                                // '#' characters are trimmed. Six hex digits give three byte
                                // components, so "FF8000" becomes 255, 128, 0. Eight digits give
                                // four components in order, and any other length is ignored. Bad
                                // hex digits throw and end the parse.
                                if (key == StringDecoder2.GetString(1580696711) && val.StartsWith(StringDecoder2.GetString(1580711850)))
                                {
                                    string hex = val.TrimStart('#');
                                    if (hex.Length == 6)
                                        currStyle.Set(FormatKey.Color, (PropertyValue3)new ColorValue9(
                                            int.Parse(hex.Substring(0, 2), NumberStyles.HexNumber),
                                            int.Parse(hex.Substring(2, 2), NumberStyles.HexNumber),
                                            int.Parse(hex.Substring(4, 2), NumberStyles.HexNumber)));
                                    else if (hex.Length == 8)
                                        currStyle.Set(FormatKey.Color, (PropertyValue3)new ColorValue9(
                                            int.Parse(hex.Substring(0, 2), NumberStyles.HexNumber),
                                            int.Parse(hex.Substring(2, 2), NumberStyles.HexNumber),
                                            int.Parse(hex.Substring(4, 2), NumberStyles.HexNumber),
                                            int.Parse(hex.Substring(6, 2), NumberStyles.HexNumber)));
                                }
                                break;
                            case 15:
                                if (key == StringDecoder2.GetString(1580724676) && val == StringDecoder2.GetString(1580697638))
                                {
                                    // The decoration is stored as the number 1, and only for one
                                    // exact value.
                                    currStyle.Set(FormatKey.TextDecoration, (PropertyValue3)1);
                                }
                                break;
                        }
                    }
                }
                #endregion
            }
            else
            {
                // Non-style attributes with empty values are skipped. Names are matched with
                // Contains, tested in this order, so the first substring found wins. The attribute
                // value is stored unparsed.
                if (string.IsNullOrEmpty(attr.Value)) continue;
                // Handle the HTML attributes
                if (attr.Name.Contains(StringDecoder2.GetString(1579560964)))
                    currStyle.Set(FormatKey.HorizontalAlignment, (PropertyValue3)attr.Value);
                else if (attr.Name.Contains(StringDecoder2.GetString(1579560980)))
                    currStyle.Set(FormatKey.VerticalAlignment, (PropertyValue3)attr.Value);
                else if (attr.Name.Contains(StringDecoder2.GetString(1580442277)))
                    currStyle.Set(FormatKey.Colspan, (PropertyValue3)attr.Value);
            }
        }
    }

    static SettingsMap createNodeFromXmlNode(XmlNode node, SettingsMap parentNode)
    {
        // Tag-specific settings are applied first and attributes afterwards, on the same map. Text
        // nodes have null Attributes in System.Xml, so they get only what the tag checks set.
        SettingsMap returnNode = new SettingsMap(parentNode);
        string tagName = node.Name;
        if (tagName == StringDecoder2.GetString(1580716535))
        {
            // Case of break tag
            if (parentNode.Contains(FormatKey.BreakTagCount))
            {
                // The counter lives on the parent map, so sibling break tags under one parent
                // share it. The first break stores 0 and the third stores 2.
                parentNode.Set(FormatKey.BreakTagCount, (PropertyValue3)((int)parentNode[FormatKey.BreakTagCount] + 1));
            }
            else
            {
                parentNode.Set(FormatKey.BreakTagCount, (PropertyValue3)0);
            }

            // Now copy parent node and make it current node
            returnNode = new SettingsMap(parentNode);
        }
        else if (tagName == StringDecoder2.GetString(1580674416))
        {
            // Case of italic tag
            returnNode.Set(FormatKey.FontStyle, (PropertyValue3)EnumNameParser.FontStyle2.Italic);
        }
        else if (tagName == StringDecoder2.GetString(1580711592))
        {
            returnNode.Set(FormatKey.FontWeight, (PropertyValue3)EnumNameParser.FontWeight.Bold);
        }
        else if (tagName == StringDecoder2.GetString(1580726288))
        {
            // The same tag name is tested in ProcessNode, where such an element is emitted without
            // visiting its children.
            returnNode.Set(FormatKey.ImageNode, (PropertyValue3)true);
        }
        // Read node style
        if (node.Attributes != null)
            readNodeStyle(node.Attributes, returnNode);

        return returnNode;
    }

    /// <summary>
    /// This function takes xhtml node as parameter and processes it
    /// </summary>
    static void ProcessNode(XmlNode node, SettingsMap curntNode, List<SettingsMap> nodeList)
    {
        // Check if we have an element node
        if (node is XmlElement)
        {
            // Create node from node
            SettingsMap inputNode = createNodeFromXmlNode(node, curntNode);
            // Image-tag elements become leaf entries, and their child nodes are never processed.
            if (node.Name == StringDecoder2.GetString(1580726288))
            {
                nodeList.Add(inputNode);
                return;
            }
            // Check if node has children
            foreach (XmlNode xNode in node.ChildNodes)
                ProcessNode(xNode, inputNode, nodeList);
            // An element with no children would otherwise add nothing. When its map contains
            // Colspan, it gets decoded placeholder text and is emitted. Elements with children are
            // never added themselves, only their descendants.
            if (!node.HasChildNodes && inputNode.Contains(FormatKey.Colspan))
            {
                inputNode.Set(FormatKey.StringData, (PropertyValue3)StringDecoder2.GetString(1579560996));
                nodeList.Add(inputNode);
            }
        }
        else if (node is XmlText)
        {
            // Case of simple text node
            SettingsMap txtNode = createNodeFromXmlNode(node, curntNode);
            // Any other node type, such as comments, CDATA sections or whitespace nodes, is
            // neither emitted nor descended into.
            txtNode.Set(FormatKey.StringData, (PropertyValue3)node.Value);
            nodeList.Add(txtNode);
        }
    }

    /// <summary>
    /// This function processes xhtml data and provides a list of nodes
    /// </summary>
    static internal void ParseMarkup(string htmlText, SettingsMap rootNode, List<SettingsMap> nodeList)
    {
        #region Try parsing
        try
        {
            // Null or empty input leaves nodeList untouched.
            if (!string.IsNullOrEmpty(htmlText))
            {
                SafeXmlDocument xdoc = new SafeXmlDocument();
                // Malformed markup throws here and ends up in the catch below. Only the children
                // of the document element are walked, so the root element's own tag and attributes
                // are never applied to rootNode.
                xdoc.Load(new StringReader(htmlText));

                // Now check for childrens
                XmlNode childNode = xdoc.DocumentElement.FirstChild;
                while (childNode != null)
                {
                    // Siblings are processed in order, so the list follows document order.
                    ProcessNode(childNode, rootNode, nodeList);
                    childNode = childNode.NextSibling;
                }
            }
        }
        catch (Exception ex)
        {
            // Every exception is ignored, leaving nodeList with any entries added before the
            // failure.
            CommonHelpers.IgnoreException(ex);
        }
        #endregion
    }
}
