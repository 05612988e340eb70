/*
 * Reads a tree of nodes and copies its contents into Aspose.Cells objects: built-in and custom
 * document properties, picture anchors with their image streams, and conditional formats with
 * their styles and data bars. Each entry point walks the direct children of a node and keeps only
 * those whose kind is NodeKind2.am. It then picks an action by comparing the child's name with
 * StringTable entries, and ignores any name that matches none. For conditional formats, the range
 * list, the operator, the formulas and a semicolon-separated style text are gathered first;
 * ApplyStyleProperties then turns the style text, held in a Hashtable, into settings on the new
 * FormatCondition. Custom property names are decoded from _xHHHH_ escapes before being added with
 * a type chosen by an attribute.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Text;


using System.Xml;

using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;

using Aspose.Cells.Rendering;

using Aspose.Cells.Properties;

internal sealed class DocumentPropertyImporter
{
    /// <summary>
    /// Each matched child assigns one property, so if a name appears twice the later child's text
    /// wins. Children of other kinds, such as text or comment nodes, are skipped by the kind check.
    /// </summary>
    public static void ApplyBuiltInProperties(Node c, BuiltInDocumentPropertyCollection e)
    {
        for (Node xmlNode = c.bcpq(); xmlNode != null; xmlNode = xmlNode.bcps())
        {
            if (xmlNode.bcpe == NodeKind2.am)
            {
                NamedValueNode xmlElement = (NamedValueNode)xmlNode;
                string value = xmlElement.ajmt();
                string name = xmlElement.bcpg;
                if (name == StringTable.xjd(-301400646))
                {
                    e.Subject = value;
                }
                else if (name == StringTable.xjd(-301253229))
                {
                    e.Author = value;
                }
                else if (name == StringTable.xjd(-301253246))
                {
                    e.Keywords = value;
                }
                else if (name == StringTable.xjd(-301253140))
                {
                    e.Comments = value;
                }
                else if (name == StringTable.xjd(-301253133))
                {
                    e.Category = value;
                }
                else if (name == StringTable.xjd(-301253563))
                {
                    e.Manager = value;
                }
                else if (name == StringTable.xjd(-301253193))
                {
                    e.Company = value;
                }
                else if (name == StringTable.xjd(-301253215))
                {
                    e.Version = value;
                }
            }
        }
    }

    /// <summary>
    /// For a picture child, the file path is g joined directly to the child's attribute value with
    /// no separator added, so g must already end with one if it is a directory. That path is also
    /// stored as the alt text. An anchor child is passed on to ApplyAnchorOptions.
    /// </summary>
    internal static void LoadPictures(NamedValueNode c, AnchorRecord e, string g, IStreamProvider i)
    {
        for (Node xmlNode = c.bcpq(); xmlNode != null; xmlNode = xmlNode.bcps())
        {
            if (xmlNode.bcpe == NodeKind2.am)
            {
                string nodeName = xmlNode.bcpg;
                if (nodeName == StringTable.xjd(-301253166))
                {
                    NamedValueNode xmlElement = (NamedValueNode)xmlNode;
                    string _name = xmlElement.GetAttributeValue(StringTable.xjd(-301426371));
                    e.SetAltText(g + _name);
                    // When no file exists at the built path, the stream provider is asked for the
                    // stream instead, using both the bare name and the full path as options.
                    if (!File.Exists(e.GetAltText()))
                    {
                        StreamProviderOptions options = new StreamProviderOptions();
                        options.chxo = _name;
                        options.chxp = e.GetAltText();
                        i.InitStream(options);
                        Stream stream = options.chxu();
                        if (stream == null)
                        {
                            // A null stream skips only this child: the record keeps no image and
                            // the loop goes on to the next sibling.
                            continue;
                        }
                        // isVisible is true only when the provider is a ResourceStreamProvider;
                        // any other provider leaves it false.
                        e.isVisible = i is ResourceStreamProvider;
                        e.SetImageStream(stream);
                    }
                    else
                    {
                        // The opened FileStream is handed to the record and is not closed here, so
                        // the record owns it from this point.
                        FileStream stream = File.OpenRead(e.GetAltText());
                        e.SetImageStream(stream);
                    }
                }
                else if (nodeName == StringTable.xjd(-301253182))
                {
                    ApplyAnchorOptions((NamedValueNode)xmlNode, e);
                }
            }
        }
    }
    /// <summary>
    /// Children are applied in document order, so a later child can override placement set by an
    /// earlier one. bool.Parse accepts only "true" or "false", ignoring case and surrounding white
    /// space, and throws FormatException for any other text.
    /// </summary>
    private static void ApplyAnchorOptions(NamedValueNode c, AnchorRecord e)
    {
        for (Node xmlNode = c.bcpq(); xmlNode != null; xmlNode = xmlNode.bcps())
        {
            if (xmlNode.bcpe == NodeKind2.am)
            {
                string nodeName = xmlNode.bcpg;
                if (nodeName == StringTable.xjd(-301253327))
                {
                    e.SetPlacement(PlacementType.FreeFloating);
                }
                else if (nodeName == StringTable.xjd(-301253339))
                {
                    // Move is set only when the current placement is not the enum member with
                    // value 0; a placement that is already 0 is kept.
                    if (e.GetPlacement() != 0)
                    {
                        e.SetPlacement(PlacementType.Move);
                    }
                }
                else if (nodeName == StringTable.xjd(-301253367))
                {
                    e.SetIsLocked(bool.Parse(xmlNode.ajmt()));
                }
                else if (nodeName == StringTable.xjd(-301253372))
                {
                    e.SetIsPrintable(bool.Parse(xmlNode.ajmt()));
                }
            }
        }
    }

    /// <summary>
    /// Each Replace runs on the result of the one before, in the order shown. A null argument
    /// throws NullReferenceException.
    /// </summary>
    public static string StripControlCodes(string c)
    {
        return c.Replace(StringTable.xjd(-301253294), string.Empty).Replace(StringTable.xjd(-301373166), string.Empty).Replace(StringTable.xjd(-301432539), string.Empty).Replace(StringTable.xjd(-301352415), string.Empty);
    }
    /// <summary>
    /// A range child is split on commas and every piece is added as an area. A condition child adds
    /// one FormatCondition. Several condition children add several conditions to the same
    /// collection.
    /// </summary>
    internal static void ApplyConditionalFormats(NamedValueNode c, FormatConditionCollection e, Worksheet g)
    {
        for (Node xmlNode = c.bcpq(); xmlNode != null; xmlNode = xmlNode.bcps())
        {
            if (xmlNode.bcpe == NodeKind2.am)
            {
                string nodeName = xmlNode.bcpg;
                if (nodeName == StringTable.xjd(-301407043))
                {
                    string[] ranges = xmlNode.ajmt().Split(new char[] { ',' });
                    foreach (string range in ranges)
                    {
                        CellArea area;
                        // A piece that contains '$' goes through the worksheet's CreateRange, and
                        // the count-based size becomes an inclusive end. For example, FirstRow 2
                        // with RowCount 3 gives end row 2 + 3 - 1 = 4. Any other piece is trimmed
                        // and parsed by CellArea.cbll.
                        if (range.IndexOf('$') != -1)
                        {
                            Range cellArea = g.Cells.CreateRange(range);
                            area = CellArea.CreateCellArea(cellArea.FirstRow, cellArea.FirstColumn, cellArea.FirstRow + cellArea.RowCount - 1, cellArea.FirstColumn + cellArea.ColumnCount - 1);
                        }
                        else
                            area = (CellArea)CellArea.cbll(range.Trim(), true);
                        e.AddArea(area);
                    }
                }
                else if (nodeName == StringTable.xjd(-301253302))
                {
                    // n holds the operator name, while text and ss hold the first and second
                    // formulas; all three stay empty when their child is absent.
                    string n = string.Empty, text = string.Empty, ss = string.Empty;
                    OperatorType ot = OperatorType.None;
                    FormatConditionType type = FormatConditionType.CellValue;
                    Hashtable hash = new Hashtable();
                    Node conditionNode = null;
                    for (Node node = xmlNode.bcpq(); node != null; node = node.bcps())
                    {
                        string name = node.bcpg;
                        if (name == StringTable.xjd(-301256006))
                        {
                            n = node.ajmt();
                        }
                        else if (name == StringTable.xjd(-301256022))
                        {
                            text = node.ajmt();
                            // A non-empty formula is given a fixed prefix and has its HTML
                            // entities unescaped; an empty formula stays empty.
                            if (!string.IsNullOrEmpty(text))
                                text = StringTable.xjd(-301352423) + CssValueFormatter.UnescapeHtmlEntities(text);
                        }
                        else if (name == StringTable.xjd(-301256027))
                        {
                            ss = node.ajmt();
                            if (!string.IsNullOrEmpty(ss))
                                ss = StringTable.xjd(-301352423) + CssValueFormatter.UnescapeHtmlEntities(ss);
                        }
                        else if (name == StringTable.xjd(-301256048))
                        {
                            // ParseStyleText clears the table before filling it, so if a second
                            // style child appears it replaces the first one's entries rather than
                            // merging with them.
                            ParseStyleText(((NamedValueNode)node).GetAttributeValue(StringTable.xjd(-301351426)), hash);
                        }
                        else if (name == StringTable.xjd(-301256061))
                        {
                            conditionNode = node;
                        }
                    }
                    // A blank or white-space-only operator makes an Expression condition with no
                    // operator. Otherwise EnumNames.bbhs maps the name to an operator for a
                    // CellValue condition.
                    if (string.IsNullOrEmpty(n.Trim()))
                    {
                        type = FormatConditionType.Expression;
                        ot = OperatorType.None;
                    }
                    else
                    {
                        ot = EnumNames.bbhs(n);
                        type = FormatConditionType.CellValue;
                    }

                    // A data-bar child turns the condition into DataBar, whatever the operator,
                    // but the operator and formulas parsed above are still passed to AddCondition.
                    if (conditionNode != null)
                        type = FormatConditionType.DataBar;
                    // AddCondition returns the new condition's index, and the indexer fetches it
                    // so that the style and the data-bar settings can be applied to it.
                    int index = e.AddCondition(type, ot, text, ss);
                    FormatCondition cond = e[index];
                    ApplyStyleProperties(hash, cond);
                    if (conditionNode != null)
                    {
                        for (Node node = conditionNode.bcpq(); node != null; node = node.bcps())
                        {
                            string name = node.bcpg;
                            if (name == StringTable.xjd(-301255939))
                            {
                                // ShowValue is true only when the text equals one fixed string
                                // exactly; any other text sets it to false.
                                cond.DataBar.ShowValue = node.ajmt() == StringTable.xjd(-301362082);
                            }
                            else if (name == StringTable.xjd(-301255955))
                            {
                                // Numeric fields are applied only when DoubleFormatter.stv accepts
                                // the text. The integer from apee is then cast straight to the
                                // enum, with no check that it is a defined member.
                                if (DoubleFormatter.stv(node.ajmt()))
                                    cond.DataBar.Direction = (TextDirectionType)NumberFormatter.apee(node.ajmt());
                            }
                            else if (name == StringTable.xjd(-301406506))
                            {
                                float val;
                                // A failed parse skips only this child; the other data-bar
                                // children are still read.
                                if (!NumberFormatter.aped(node.ajmt(), out val))
                                    continue;

                                cond.DataBar.MaxCfvo.ccxn(val);
                            }
                            else if (name == StringTable.xjd(-301406516))
                            {
                                float val;

                                if (!NumberFormatter.aped(node.ajmt(), out val))
                                    continue;

                                cond.DataBar.MinCfvo.ccxn(val);
                            }
                            else if (name == StringTable.xjd(-301255971))
                            {
                                if (DoubleFormatter.stv(node.ajmt()))
                                    cond.DataBar.BarFillType = (DataBarFillType)NumberFormatter.apee(node.ajmt());
                            }
                            else if (name == StringTable.xjd(-301255986))
                            {
                                // Color.FromArgb(int) reads the integer as packed 0xAARRGGBB, so
                                // the alpha comes from the top byte.
                                if (DoubleFormatter.stv(node.ajmt()))
                                    cond.DataBar.Color = System.Drawing.Color.FromArgb(NumberFormatter.apee(node.ajmt()));
                            }
                        }
                    }
                }
            }
        }

    }

    /// <summary>
    /// Hashtable enumeration order is not defined. When two keys set the same property, for example
    /// the key for all four borders and a key for a single side, which one wins depends on that
    /// order.
    /// </summary>
    private static void ApplyStyleProperties(Hashtable x, FormatCondition cond)
    {
        string name, value;
        string borderStyle = string.Empty;
        string ss = string.Empty;
        value = string.Empty;
        int pos;
        string back = string.Empty;
        string fore = string.Empty;
        pos = 0;
        foreach (string hashKey in x.Keys)
        {
            name = hashKey;
            value = (string)x[name];

            if (name == StringTable.xjd(-301256068))
            {
                cond.Style.Font.IsStrikeout = StringTable.xjd(-301365076).Equals(value);
            }
            else if (name == StringTable.xjd(-301256092))
            {
                cond.Style.Font.IsStrikeout = StringTable.xjd(-301365076).Equals(value);
            }
            else if (name == StringTable.xjd(-301256151))
            {
                cond.Style.BackgroundColor = ParseColor(value);
            }
            else if (name == StringTable.xjd(-301256134))
            {
                cond.Style.Font.IsItalic = StringTable.xjd(-301255798).Equals(value);
            }
            else if (name == StringTable.xjd(-301256168))
            {
                cond.Style.Font.IsBold = StringTable.xjd(-301255803).Equals(value);
            }
            else if (name == StringTable.xjd(-301256178))
            {
                // The pattern value is split at its last space: the word after it is the pattern
                // name (held in fore) and the text before it is the color (held in back). For
                // example "A B C" gives pattern "C" and color "A B". A value with no space, or
                // equal to one fixed string, clears the pattern and sets a black foreground.
                pos = value.LastIndexOf(' ');
                if (pos == -1 || StringTable.xjd(-301210936).Equals(value))
                {
                    cond.Style.Pattern = BackgroundType.None;
                    cond.Style.ForegroundColor = System.Drawing.Color.Black;
                }
                else if (pos != -1)
                {
                    fore = value.Substring(pos).Trim();
                    back = value.Substring(0, value.Length - fore.Length).Trim();
                    cond.Style.Pattern = EnumNames.bbhw(fore);
                    cond.Style.ForegroundColor = ParseColor(back);
                }
            }
            else if (name == StringTable.xjd(-301254346))
            {
                // When bfhe returns -1 for the value and a fixed string, the last space splits off
                // the color from the line style. With no space, the whole trimmed value is the
                // style and the color falls back to a fixed string. Otherwise, both take fixed
                // strings. For example "x y z" gives style "x y" and color "z".
                if (-1 == StringHelper.bfhe(value, StringTable.xjd(-301365065)))
                {
                    pos = value.LastIndexOf(' ');
                    ss = pos == -1 ? StringTable.xjd(-301360138) : value.Substring(pos).Trim();
                    borderStyle = pos == -1 ? value.Trim() : value.Substring(0, value.Length - ss.Length).Trim();
                }
                else
                {
                    ss = StringTable.xjd(-301360138);
                    borderStyle = StringTable.xjd(-301365065);
                }
                cond.Style.Borders[BorderType.TopBorder].LineStyle = EnumNames.bbhv(borderStyle);
                cond.Style.Borders[BorderType.TopBorder].Color = ParseColor(ss);
            }
            else if (name == StringTable.xjd(-301254363))
            {
                if (-1 == StringHelper.bfhe(value, StringTable.xjd(-301365065)))
                {
                    pos = value.LastIndexOf(' ');
                    ss = pos == -1 ? StringTable.xjd(-301360138) : value.Substring(pos).Trim();
                    borderStyle = pos == -1 ? value.Trim() : value.Substring(0, value.Length - ss.Length).Trim();
                }
                else
                {
                    ss = StringTable.xjd(-301360138);
                    borderStyle = StringTable.xjd(-301365065);
                }
                cond.Style.Borders[BorderType.RightBorder].LineStyle = EnumNames.bbhv(borderStyle);
                cond.Style.Borders[BorderType.RightBorder].Color = ParseColor(ss);
            }
            else if (name == StringTable.xjd(-301254390))
            {
                if (-1 == StringHelper.bfhe(value, StringTable.xjd(-301365065)))
                {
                    pos = value.LastIndexOf(' ');
                    ss = pos == -1 ? StringTable.xjd(-301360138) : value.Substring(pos).Trim();
                    borderStyle = pos == -1 ? value.Trim() : value.Substring(0, value.Length - ss.Length).Trim();
                }
                else
                {
                    ss = StringTable.xjd(-301360138);
                    borderStyle = StringTable.xjd(-301365065);
                }
                cond.Style.Borders[BorderType.BottomBorder].LineStyle = EnumNames.bbhv(borderStyle);
                cond.Style.Borders[BorderType.BottomBorder].Color = ParseColor(ss);
            }
            else if (name == StringTable.xjd(-301254274))
            {
                if (-1 == StringHelper.bfhe(value, StringTable.xjd(-301365065)))
                {
                    pos = value.LastIndexOf(' ');
                    ss = pos == -1 ? StringTable.xjd(-301360138) : value.Substring(pos).Trim();
                    borderStyle = pos == -1 ? value.Trim() : value.Substring(0, value.Length - ss.Length).Trim();
                }
                else
                {
                    ss = StringTable.xjd(-301360138);
                    borderStyle = StringTable.xjd(-301365065);
                }
                cond.Style.Borders[BorderType.LeftBorder].LineStyle = EnumNames.bbhv(borderStyle);
                cond.Style.Borders[BorderType.LeftBorder].Color = ParseColor(ss);
            }
            else if (name == StringTable.xjd(-301256126))
            {
                // Two different keys both map to the underline setting through EnumNames.bbht.
                cond.Style.Font.Underline = EnumNames.bbht(value);
            }
            else if (name == StringTable.xjd(-301255761))
            {
                cond.Style.Font.Underline = EnumNames.bbht(value);
            }
            else if (name == StringTable.xjd(-301351487))
            {
                cond.Style.Font.Color = ParseColor(value);
            }
            else if (name == StringTable.xjd(-301252881))
            {
                // This key parses one style and one color and applies them to all four sides.
                if (-1 == StringHelper.bfhe(value, StringTable.xjd(-301365065)))
                {
                    pos = value.LastIndexOf(' ');
                    ss = pos == -1 ? StringTable.xjd(-301360138) : value.Substring(pos).Trim();
                    borderStyle = pos == -1 ? value.Trim() : value.Substring(0, value.Length - ss.Length).Trim();
                }
                else
                {
                    ss = StringTable.xjd(-301360138);
                    borderStyle = StringTable.xjd(-301365065);
                }
                cond.Style.Borders[BorderType.TopBorder].LineStyle = EnumNames.bbhv(borderStyle);
                cond.Style.Borders[BorderType.TopBorder].Color = ParseColor(ss);
                cond.Style.Borders[BorderType.RightBorder].LineStyle = EnumNames.bbhv(borderStyle);
                cond.Style.Borders[BorderType.RightBorder].Color = ParseColor(ss);
                cond.Style.Borders[BorderType.BottomBorder].LineStyle = EnumNames.bbhv(borderStyle);
                cond.Style.Borders[BorderType.BottomBorder].Color = ParseColor(ss);
                cond.Style.Borders[BorderType.LeftBorder].LineStyle = EnumNames.bbhv(borderStyle);
                cond.Style.Borders[BorderType.LeftBorder].Color = ParseColor(ss);
            }
        }
    }

    /// <summary>
    /// A value containing '#' has a fixed substring removed and is parsed by adbo; any other value
    /// is parsed by ader. The initial Black is always overwritten by one of the two branches.
    /// </summary>
    private static Color ParseColor(string _color)
    {
        Color ret = System.Drawing.Color.Black;

        if (_color.IndexOf('#') != -1)
        {
            ret = EnumStringConverter.adbo(_color.Replace(StringTable.xjd(-301351107), string.Empty));
        }
        else
        {
            ret = EnumStringConverter.ader(_color);
        }

        return ret;
    }
    /// <summary>
    /// The table is cleared, the text is split on ';', and each non-empty piece is split on ':'
    /// into a key and a value, both trimmed. Pieces without a colon, or with an empty key, are
    /// skipped. Only the text between the first and second colon is kept, and a repeated key keeps
    /// its last value. For example "a: b; c; d:e:f" yields a=b and d=e.
    /// </summary>
    private static void ParseStyleText(string c, Hashtable e)
    {
        c = c.Trim();
        e.Clear();
        string[] values = c.Split(new char[] { ';' });
        string[] ss = null;
        for (int i = 0; i < values.Length; i++)
        {
            values[i] = values[i].Trim();
            if (string.IsNullOrEmpty(values[i]))
                continue;

            ss = values[i].Split(new char[] { ':' });
            ss[0] = ss[0].Trim();

            if (string.IsNullOrEmpty(ss[0]) || ss.Length < 2)
                continue;

            e[ss[0]] = ss[1].Trim();
        }
    }
    /// <summary>
    /// Every element child becomes one custom property: the child's name, after decoding, is the
    /// property name, its text is the value, and one of its attributes gives the type.
    /// </summary>
    [BoolFlag(true)]
    public static void ApplyCustomProperties(Node c, CustomDocumentPropertyCollection e)
    {
        for (Node xmlNode = c.bcpq(); xmlNode != null; xmlNode = xmlNode.bcps())
        {
            if (xmlNode.bcpe == NodeKind2.am)
            {
                NamedValueNode xmlElement = (NamedValueNode)xmlNode;
                string type = xmlElement.GetAttributeValue(StringTable.xjd(-301255693));
                AddCustomProperty(xmlElement.bcpg, xmlElement.ajmt(), type, e);
            }
        }
    }

    [BoolFlag(true)]
    private static void AddCustomProperty(string c, string e, string g, CustomDocumentPropertyCollection i)
    {
        c = DecodePropertyName(c);
        if (g == StringTable.xjd(-301255697))
        {
            i.Add(c, DateTimeHelper.ParseDateTimeText(e));
        }
        else if (g == StringTable.xjd(-301353481))
        {
            i.Add(c, e.Equals(StringTable.xjd(-301362082)));
        }
        else if (g == StringTable.xjd(-301406199))
        {
            double d = CssValueFormatter.ParseDoubleInvariant(e);
            i.Add(c, d);
        }
        else if (g == StringTable.xjd(-301353596))
        {
            i.Add(c, e);
        }
    }
    private static string DecodePropertyName(string c)
    {
        StringBuilder stringBuilder = new StringBuilder();
        // A name that starts with the fixed prefix loses its first two characters, so that prefix
        // is assumed to be two characters long.
        if (c.StartsWith(StringTable.xjd(-301252921)))
        {
            c = c.Substring(2);
        }
        int length = c.Length;
        for (int i = 0; i < length; i++)
        {
            char c2 = c[i];
            // An escape needs exactly seven characters: an underscore, 'x', four hex digits and an
            // underscore. The check i + 6 < length makes sure the closing underscore lies inside
            // the string.
            if (c2 == '_' && i + 6 < length && c[i + 1] == 'x' && c[i + 6] == '_')
            {
                bool flag = true;
                StringBuilder stringBuilder2 = new StringBuilder();
                for (int j = i + 2; j < i + 6; j++)
                {
                    if (!IsHexDigit(c[j]))
                    {
                        flag = false;
                        break;
                    }
                    stringBuilder2.Append(c[j]);
                }
                if (flag)
                {
                    // The four hex digits become one UTF-16 code unit; for example "a_x0041_b"
                    // decodes to "aAb".
                    char value = (char)Convert.ToInt32(stringBuilder2.ToString(), 16);
                    stringBuilder.Append(value);
                    // Adding 6 here, plus the loop's own increment, steps past all seven
                    // characters of the escape.
                    i += 6;
                    continue;
                }
                // When a digit is not hex, only the underscore is copied and scanning resumes at
                // the next character, so the rest of the text is kept as it is.
                stringBuilder.Append(c2);
            }
            else
            {
                stringBuilder.Append(c2);
            }
        }
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Only ASCII digits and the letters a-f and A-F count; other Unicode digits are rejected.
    /// </summary>
    private static bool IsHexDigit(char c)
    {
        if ((c >= '0' && c <= '9') || (c >= 'a' && c <= 'f') || ((c >= 'A' && c <= 'F')))
        {
            return true;
        }
        return false;
    }
}
