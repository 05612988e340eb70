/*
 * Converts pages and shapes of an Aspose.Diagram document into what a web canvas needs: sizes and
 * offsets in output units, HTML for shape text, compact path command strings for geometry, and
 * dictionaries of style attributes. Every member is static. Lengths in diagram units become output
 * units by multiplying with InchToUnitFactor, and y values are flipped because diagram y grows
 * upward while the output grows downward. Text flows from BuildFormattedText through FormatTextRun
 * to BuildCharStyle, with list and pending-break state passed along in TextChunk values. Geometry
 * flows from BuildBackgroundAttributes through BuildGeometryPath and AppendGeometryCommands to
 * BuildPathCommands, with AppendFillStroke closing each group, and BuildShapeAttributes and
 * BuildShapeStyle combine these into per-shape dictionaries.
 */
#pragma warning disable 1591

#region Namespaces

using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using System.Text.RegularExpressions;
using System.IO;
using Aspose.Diagram;

#endregion

/// <summary>
/// Holds no instance state; the public static fields below are read by the conversions, so
/// assigning them changes the results of every later call.
/// </summary>
internal sealed class DiagramConverter
{

    /// <summary>
    /// Multiplied by CentimetersPerInch in the static initializer of InchToUnitFactor, giving 40 ×
    /// 2.54 = 101.6 output units per diagram unit. That product is computed once when the type
    /// initializes, so assigning BaseScale or CentimetersPerInch afterwards does not change
    /// InchToUnitFactor.
    /// </summary>
    public static double BaseScale = 40.0;

    public static double CentimetersPerInch = 2.54;

    /**
     *  将Visio 的单位转换为HTML 的点
     */
    public static double InchToUnitFactor = BaseScale * CentimetersPerInch;

    /// <summary>
    /// U+2028, the Unicode line separator, as a string; FormatTextRun turns it into &lt;br /&gt;
    /// outside lists, together with \n and \r.
    /// </summary>
    public static string LineSeparator = char.ConvertFromUtf32(0x2028);

    /**
     * 获取页面大小
     * @param page 当前页面对象
     */
    public static Point2D GetPageSize(Page page)
    {
        // Page sizes are stored in diagram units; each is scaled by InchToUnitFactor and rounded
        // to two decimals, so a height of 11 becomes 1117.6. Width goes in X and height in Y.
        double height = System.Math.Round(page.PageSheet.PageProps.PageHeight.Value * InchToUnitFactor, 2);
        double width = System.Math.Round(page.PageSheet.PageProps.PageWidth.Value * InchToUnitFactor, 2);
        return new Point2D(width, height);
    }
    #region Shape
    /// <summary>
    /// A shape counts as connector-like when it has an XForm1D block and at least one of BeginX,
    /// EndX, BeginY and EndY differs from Double.MinValue, which the code treats as the unset
    /// marker. A shape without XForm1D always gives false.
    /// </summary>
    public static bool IsConnectorLike(Shape shape)
    {
        bool result = false;
        XForm1D xForm1D = shape.XForm1D;
        if (xForm1D != null && xForm1D.BeginX.Value != Double.MinValue)
        {
            result = true;
        }
        else if (xForm1D != null && xForm1D.EndX.Value != Double.MinValue)
        {
            result = true;
        }
        else if (xForm1D != null && xForm1D.BeginY.Value != Double.MinValue)
        {
            result = true;
        }
        else if (xForm1D != null && xForm1D.EndY.Value != Double.MinValue)
        {
            result = true;
        }
        return result;
    }
    public static bool IsExcludedShape(Page page, Shape shape)
    {
        bool result = IsConnectorLike(shape);
        // Because && binds tighter than ||, this reads: not connector-like, or (not exactly two
        // outgoing connects and has subshapes), or has some shown fill, or more than one visible
        // geometry. For example, a connector with two connects, no subshapes, only hidden fills
        // and one visible geometry gives false, and BuildBackgroundAttributes then gives it the
        // empty background instead of a path or image.
        result = !result || (CountConnectsFrom(page, shape.ID) != 2 && shape.Shapes.Count > 0 || (!HasOnlyHiddenFills(shape) || CountVisibleGeoms(shape) > 1));
        return result;
    }
    /// <summary>
    /// Returns false as soon as one inherited geometry is both shown and filled; with no geometries
    /// it returns true. Any NoShow or NoFill value other than BOOL.True counts as shown or filled.
    /// </summary>
    public static bool HasOnlyHiddenFills(Shape shape)
    {
        bool result = true;
        foreach (Geom geom in shape.InheritGeoms)
        {
            if (geom.NoShow.Value != BOOL.True && geom.NoFill.Value != BOOL.True)
            {
                result = false;
                break;
            }
        }
        return result;
    }
    public static bool HasOnlyHiddenLines(Shape shape)
    {
        // Same test as HasOnlyHiddenFills, using NoLine in place of NoFill.
        bool result = true;
        foreach (Geom geom in shape.InheritGeoms)
        {
            if (geom.NoShow.Value != BOOL.True && geom.NoLine.Value != BOOL.True)
            {
                result = false;
                break;
            }
        }
        return result;
    }
    /*
     * 这里仅计算 Geom 中 NoShow 属性不为 TRUE 的情况
     */
    public static int CountVisibleGeoms(Shape shape)
    {
        int count = 0;
        foreach (Geom geom in shape.InheritGeoms)
        {
            // Only an explicit BOOL.False is counted, while HasOnlyHiddenFills treats any value
            // other than BOOL.True as shown, so the two can disagree for a value that is neither.
            if (geom.NoShow.Value == BOOL.False)
            {
                count++;
            }
        }
        return count;
    }
    /// <summary>
    /// Linear scan over all page connects on every call; IsExcludedShape uses it to test for
    /// exactly two outgoing connections.
    /// </summary>
    public static int CountConnectsFrom(Page page, long sheetId)
    {
        int count = 0;
        foreach (Connect connect in page.Connects)
        {
            if (connect.FromSheet == sheetId)
            {
                count++;
            }
        }
        return count;
    }
    public static bool IsTextRotatedLayout(Shape shape)
    {
        // Decides from the text transform formula strings, not their values. The formulas are
        // lower-cased first, and a null formula fails every test that needs it.
        string txtPinX, txtPinY, txtWidth, txtHeight;
        TextXForm textXForm = shape.InheritTextXForm;
        txtPinX = textXForm.TxtPinX.UnitFormula.F;
        txtPinY = textXForm.TxtPinY.UnitFormula.F;
        txtWidth = textXForm.TxtWidth.UnitFormula.F;
        txtHeight = textXForm.TxtHeight.UnitFormula.F;
        if (txtPinX != null)
        {
            txtPinX = txtPinX.ToLower();
        }
        if (txtPinY != null)
        {
            txtPinY = txtPinY.ToLower();
        }
        if (txtWidth != null)
        {
            txtWidth = txtWidth.ToLower();
        }
        if (txtHeight != null)
        {
            txtHeight = txtHeight.ToLower();
        }
        // Returns false early for one exact combination: both pin formulas exactly as written
        // here, and width and height each 0 or 1 times the inherited size.
        if (txtPinX != null && txtPinX.Equals("inh*0.5*inf[user.hutextwidth]") && txtPinY != null && txtPinY.Equals("inh*0.5*inf[user.hutextheight]") && txtWidth != null)
        {
            if (txtWidth.Equals("0*inh[width]") || txtWidth.Equals("1*inh[width]"))
            {
                if (txtHeight != null)
                {
                    if (txtHeight.Equals("0*inh[height]") || txtHeight.Equals("1*inh[height]"))
                    {
                        return false;
                    }
                }
            }
        }
        // All four formulas starting with inh* gives true; the case-insensitive comparison also
        // matches the already lower-cased text.
        if (txtPinX != null && txtPinY != null && txtWidth != null && txtHeight != null && txtPinX.StartsWith("inh*", StringComparison.OrdinalIgnoreCase) && txtPinY.StartsWith("inh*", StringComparison.OrdinalIgnoreCase) && txtWidth.StartsWith("inh*", StringComparison.OrdinalIgnoreCase) && txtHeight.StartsWith("inh*", StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }
        // && binds tighter than ||, so either pin formula alone starting with .A1_1.X is enough;
        // ignoring case lets the upper-case pattern match the lower-cased strings.
        if (txtPinX != null && txtPinX.StartsWith(".A1_1.X", StringComparison.OrdinalIgnoreCase) || txtPinY != null && txtPinY.StartsWith(".A1_1.X", StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }
        return false;
    }

    public static bool IsVerticalText(Shape shape)
    {
        bool result = false;
        // Reads the shape's own TextBlock, while the alignment helpers read InheritTextBlock.
        TextBlock textBlock = shape.TextBlock;
        if (textBlock.TextDirection.Value == TextDirectionValue.Vertical)
        {
            result = true;
        }
        return result;
    }

    public static bool HasTextAngle(Shape shape)
    {
        bool result = false;
        TextXForm textXForm = shape.InheritTextXForm;
        // An unset angle and an angle of exactly 0.0 both give false.
        if (!textXForm.TxtAngle.IsDefault && textXForm.TxtAngle.Value != 0.0)
        {
            result = true;
        }
        return result;
    }
    public static Point2D ComputeTextOffset(Shape shape, LayoutContext context, List<Point2D> points)
    {
        // A null list or fewer than two points gives null, as does a horizontal offset larger than
        // 1e11 in size.
        if (points != null && points.Count > 1)
        {
            TextXForm textXForm = shape.InheritTextXForm;
            XForm xForm = shape.InheritXForm;
            ShapeNode2 node = new ShapeNode2();
            node.SetPoints(points);
            // The fresh node holding the points is passed to the shared LayoutContext's Arrange
            // before GetOrigin is read for that same node.
            context.Arrange(node);
            Point2D first;
            Point2D origin = context.GetOrigin(node, null);
            first = points[0];
            double offsetX;
            Point2D last = points[points.Count - 1];
            // Sizes fall back to the XForm values and pins to 0 when unset or Double.MinValue; set
            // values come back already scaled by InchToUnitFactor.
            double txtWidth = GetLengthOrDefault(textXForm.TxtWidth, xForm.Width.Value);
            double txtHeight = GetLengthOrDefault(textXForm.TxtHeight, xForm.Height.Value);
            double txtLocPinX = GetLengthOrDefault(textXForm.TxtLocPinX, 0.0);
            double txtLocPinY = GetLengthOrDefault(textXForm.TxtLocPinY, 0.0);
            double txtPinX = GetLengthOrDefault(textXForm.TxtPinX, 0.0);
            double txtPinY = GetLengthOrDefault(textXForm.TxtPinY, 0.0);
            // Vertical offset: half of the spare height (shape height minus the drop from first to
            // last point), plus the first point's offset from the origin, less the distance from
            // the text pin to the middle of the text block.
            double offsetY = (ToPoints(xForm.Height.Value) - (first.GetY() - last.GetY())) / 2.0 + first.GetY() - origin.GetY() - (txtPinY - txtLocPinY + txtHeight / 2.0);
            // Horizontal offset: the text block's middle measured from its pin, shifted by the
            // first point's distance from the origin.
            offsetX = txtPinX - txtLocPinX + txtWidth / 2.0 + (first.GetX() - origin.GetX());
            if (System.Math.Abs(offsetX) > 1e+11)
            {
                return null;
            }
            // Rounded to two decimals and then floored, so 12.678 gives 12 and -3.2 gives -4.
            return new Point2D(System.Math.Floor(System.Math.Round(offsetX * 100) / 100), System.Math.Floor(System.Math.Round(offsetY * 100) / 100));
        }
        return null;
    }
    /*
     *  构造Shape 的标签， 以Js Map 结构保存
     */
    public static string RenderShapeText(Shape shape, Dictionary<string, string> styles, bool small)
    {
        string text = null;
        // Text hidden by HideText gives null and leaves styles untouched; otherwise the keys below
        // are written straight into the caller's dictionary.
        if (shape.InheritMisc.HideText.Value != BOOL.True)
        {
            // Vertical text gets no inter_valign; CreateTextNode later fills in top when the key
            // is missing.
            bool vertical = IsVerticalText(shape);
            if (!vertical)
            {
                styles["inter_valign"] = GetVerticalAlign(shape);
            }
            // Passing false maps justified paragraphs to center here.
            styles["inter_align"] = GetParagraphAlign(shape, false);
            // For a small text box the overflow key stays unset, and CreateTextNode then defaults
            // it to visible.
            if (!small)
            {
                if (vertical)
                {
                    styles["overflow"] = "hidden";
                }
                else
                {
                    styles["overflow"] = "visible";
                }
            }
            text = BuildFormattedText(shape.Text.Value, shape);
        }
        return text;
    }

    /**
     *  首先判断 <code>Para</code> ，依据对齐属性枚举，返回对齐方式
     */
    public static string GetParagraphAlign(Shape shape, bool allowJustify)
    {
        ParaCollection paras = shape.InheritParas;
        string align = "center";
        // Only the first paragraph decides; a null or empty collection keeps center.
        if (paras != null && paras.Count > 0)
        {
            HorzAlignValue horzAlign = paras[0].HorzAlign.Value;
            switch (horzAlign)
            {
                case HorzAlignValue.LeftAlign:
                    align = "left";
                    break;
                case HorzAlignValue.RightAlign:
                    align = "right";
                    break;
                case HorzAlignValue.Justify:
                case HorzAlignValue.ForceJustify:
                    // With allowJustify false, both justify kinds become center, which is how
                    // RenderShapeText calls it.
                    align = allowJustify ? "justify" : "center";
                    break;
                default:
                    align = "center";
                    break;
            }
        }
        return align;
    }

    /**
     * 查询<code>TextBlock</code> 的<code>VerticalAlignValue</code>枚举类型, 返回垂直对齐属性
     */

    public static string GetVerticalAlign(Shape shape)
    {
        TextBlock textBlock = shape.InheritTextBlock;
        string align = "top";
        VerticalAlignValue verticalAlign = textBlock.VerticalAlign.Value;
        // Whichever enum member is the default value reads as middle, Bottom as bottom, and any
        // other value as top. Unlike GetVerticalAlignStyle, an unset cell is not checked here, so
        // its stored value decides.
        if (verticalAlign == default(VerticalAlignValue))
        {
            align = "middle";
        }
        else if (verticalAlign == VerticalAlignValue.Bottom)
        {
            align = "bottom";
        }
        return align;
    }

    /**
     * 构造标签对
     * @param content 值
     * @param tag 名称
     * @param attributes 属性
     */
    public static string WrapWithTag(string content, string tag, string attributes)
    {
        // Null or blank attributes give a bare <tag>; otherwise a space goes before and after
        // them, as in <div style="x" >. The content is inserted as it is, with no escaping.
        string begin = "<" + tag + (attributes == null || attributes.Trim().Length == 0 ? string.Empty : " " + attributes + " ") + ">";
        string end = "</" + tag + ">";
        return begin + content + end;
    }

    public static string EscapeSpecialChars(string text)
    {
        if (text == null)
        {
            text = string.Empty;
        }
        // & is replaced first so the entities added by the later replacements are not escaped
        // again; a<b becomes a&lt;b. Null becomes an empty string.
        return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;").Replace("'", "&apos;");
    }

    /// <summary>
    /// Turns one text run into HTML and returns it with the updated list and pending-break state,
    /// which BuildFormattedText feeds into the next run. Escaping happens before the &lt;br /&gt;
    /// tags are inserted, so those tags survive unescaped.
    /// </summary>
    private static TextChunk FormatTextRun(string text, bool inList, bool pendingBreak, Aspose.Diagram.Char character, Para para, Diagram diagram)
    {
        TextChunk chunk = new TextChunk();
        chunk.InList = inList;
        chunk.PendingBreak = pendingBreak;
        text = text != null && text.Length > 0 ? EscapeSpecialChars(text) : string.Empty;
        // A break left pending by the previous run is written at the start of this one and then
        // cleared.
        if (chunk.PendingBreak)
        {
            text = "<br />" + text;
            chunk.PendingBreak = false;
        }
        if (chunk.InList)
        {
            string source = text;
            string[] lines, trimmed;
            // Inside a list the run is split on \n. When the run ends in \n the empty last piece
            // is cut off here and a break is left pending for the next run.
            lines = source.Split('\n');
            if (lines.Length > 1 && lines[lines.Length - 1] != null && lines[lines.Length - 1].Length == 0)
            {
                trimmed = new string[lines.Length - 1];
                Array.Copy(lines, 0, trimmed, 0, lines.Length - 1);
                lines = trimmed;
                chunk.PendingBreak = true;
            }
            // For a, newline, b, newline the pieces a, b and an empty tail become a<br />b with a
            // break pending for the next run.
            text = StringHelper.JoinWith("<br />", lines);
        }
        else
        {
            // Outside a list every \n, \r and U+2028 becomes a break, so a \r\n pair yields two
            // <br /> tags. Inside a list only \n is split on.
            text = text.Replace("\n", "<br />").Replace("\r", "<br />").Replace(LineSeparator, "<br />");
        }
        chunk.Html = BuildCharStyle(text, character, para, diagram);
        return chunk;
    }

    /// <summary>
    /// 基本文本格式化, 构造格式化的字符串并返回
    /// </summary>
    public static string BuildCharStyle(string text, Aspose.Diagram.Char character, Para para, Diagram diagram)
    {
        string[] parts;
        string direction;
        string color = string.Empty;
        // Each attribute below is written only when a character style exists and its cell is set;
        // with a null character only dir="ltr" is written and the text is left as it is.
        if (character != null && !character.Color.IsDefault)
        {
            color = "color=\"" + DiagramRecordBuilder.ResolveColorString(character.Color.Value, diagram) + "\"";
        }
        string fontSize = string.Empty;
        if (character != null && !character.Size.IsDefault)
        {
            // The size is scaled by InchToUnitFactor like any length, so a size of 0.1 gives about
            // 10.16pt.
            fontSize = "font-size=" + DiagramConverter.ToPoints(character.Size.Value) + "pt";
        }
        string fontFace = string.Empty;
        if (character != null && !character.FontName.IsDefault)
        {
            fontFace = "face=\"" + EscapeSpecialChars(character.FontName.Value) + "\"";
        }
        direction = string.Empty;
        if (character != null && character.RTLText.Value == BOOL.True)
        {
            direction = "dir=\"rtl\"";
        }
        else
        {
            direction = "dir=\"ltr\"";
        }
        string letterSpacing = string.Empty;
        if (character != null && !character.Letterspace.IsDefault)
        {
            // Letter spacing is divided by 0.71 before the pt suffix is added.
            letterSpacing = "letter-spacing=\'" + character.Letterspace.Value / 0.71 + "pt\'";
        }
        string lineHeight = string.Empty;
        if (para != null && !para.SpLine.IsDefault)
        {
            lineHeight = "line-height=\"" + FormatLength(para.SpLine.Value) + "\"";
        }
        string opacity = string.Empty;
        if (character != null && !character.ColorTrans.IsDefault)
        {
            // Transparency becomes opacity: a ColorTrans of 0.25 writes opacity=0.75.
            opacity = "opacity=" + (1 - character.ColorTrans.Value);
        }
        if (character != null && character.Case.Value == CaseValue.AllCapitalLetters)
        {
            text = text.ToUpper();
        }
        else if (character != null && character.Case.Value == CaseValue.InitialCapitalLettersOnly)
        {
            // InitialCapitalLettersOnly uppercases the first letter of each space-separated word
            // through CapitalizeWords.
            text = CapitalizeWords(text);
        }
        // Wrapping goes innermost first: sup or sub, then b, i, u and strike, so bold italic text
        // ends up as <i><b>text</b></i>.
        if (character != null && character.Pos.Value == PosValue.Superscript)
        {
            text = WrapWithTag(text, "sup", null);
        }
        else if (character != null && character.Pos.Value == PosValue.Subscript)
        {
            text = WrapWithTag(text, "sub", null);
        }
        if (character != null && character.IsBold)
        {
            text = WrapWithTag(text, "b", null);
        }
        if (character != null && character.IsItalic)
        {
            text = WrapWithTag(text, "i", null);
        }
        if (character != null && character.IsUnderline)
        {
            text = WrapWithTag(text, "u", null);
        }
        if (character != null && character.IsStrikethrough)
        {
            text = WrapWithTag(text, "strike", null);
        }
        // Eleven pieces: the opening font tag text, seven attribute slots that stay empty when
        // unset, the closing bracket, the text and the closing tag.
        parts = new string[11];
        parts[0] = "<font ";
        parts[1] = fontSize;
        parts[2] = fontFace;
        parts[3] = color;
        parts[4] = direction;
        parts[5] = letterSpacing;
        parts[6] = lineHeight;
        parts[7] = opacity;
        parts[8] = "> ";
        parts[9] = text;
        parts[10] = "</font >";
        string result = string.Concat(parts);
        return result;
    }

    /**
     * 将AbstractText 的行高转换为String 类型
     */
    public static string FormatLength(double value)
    {
        bool percent = false;
        // Positive values are lengths scaled to pt, 0 means the default 100%, and negative values
        // are percentages: 0.25 gives about 25.4pt and -1.5 gives 150%.
        if (value > 0)
        {
            value *= InchToUnitFactor;
        }
        else if (value == 0)
        {
            value = 100; // 默认的百分比
            percent = true;
        }
        else
        {
            value = System.Math.Abs(value) * 100;
            percent = true;
        }
        string result = value + (percent ? "%" : "pt");
        return result;
    }

    public static double ToPointsRounded(double value)
    {
        // Scales to output units and rounds to two decimals; 0.5 gives 50.8.
        double points = value * InchToUnitFactor;
        return System.Math.Round(points * 100) / 100;
    }

    public static string CapitalizeWords(string text)
    {
        // Null or whitespace-only text comes back unchanged.
        if (text == null || text.Trim().Length == 0)
        {
            return text;
        }
        // Splits on single spaces only and keeps empty pieces, so a, two spaces, b becomes A, two
        // spaces, B; tabs and line breaks do not start a word.
        string[] words = text.Split(' ');
        List<string> result = new List<string>();
        foreach (string word in words)
        {
            if (word != null && word.Length > 0)
            {
                result.Add(CapitalizeFirst(word));
            }
            else
            {
                result.Add(string.Empty);
            }
        }
        return StringHelper.JoinWith(" ", result.ToArray());
    }

    private static string CapitalizeFirst(string word)
    {
        if (string.IsNullOrEmpty(word))
        {
            return word;
        }
        // Uppercases the first character with the current culture and keeps the rest.
        return char.ToUpper(word[0]) + word.Substring(1);
    }

    /*
     * 构造Shape 的格式化文本信息
     */
    public static string BuildFormattedText(FormatTxtCollection formatTxts, Shape shape)
    {
        string html = string.Empty;
        bool inList;
        Para para;
        CharCollection chars;
        ParaCollection paras;
        bool pendingBreak;
        Aspose.Diagram.Char character;
        // firstParagraph decides whether a <br/> separates paragraphs and whether one trails the
        // output.
        bool firstParagraph = true;
        inList = false;
        pendingBreak = false;
        // InheritChars and InheritParas are read without a null check. Their first entries serve
        // as the styles until a Cp or Pp item picks another; an empty collection leaves the style
        // null.
        chars = shape.InheritChars;
        paras = shape.InheritParas;
        character = null;
        if (chars.Count > 0)
        {
            character = chars[0];
        }
        para = null;
        if (paras.Count > 0)
        {
            para = paras[0];
        }
        if (formatTxts.Count > 0)
        {
            // Items are handled in order: Cp and Pp switch the current character and paragraph
            // style, while Txt and Fld write text with whatever styles are current at that point.
            foreach (FormatTxt item in formatTxts)
            {
                TextChunk textChunk;
                string fieldText;
                TextChunk fieldChunk;
                if (item is Cp)
                {
                    Cp cp = (Cp)item;
                    // An index past the end falls back to the first character style rather than
                    // failing.
                    if (cp.GetIndex() < chars.Count)
                    {
                        character = chars[cp.GetIndex()];
                    }
                    else if (chars.Count > 0)
                    {
                        character = chars[0];
                    }
                }
                else if (item is Pp)
                {
                    Pp pp = (Pp)item;
                    // Same fallback as for Cp: an index past the end uses the first paragraph.
                    if (pp.GetIndex() < paras.Count)
                    {
                        para = paras[pp.GetIndex()];
                    }
                    else if (paras.Count > 0)
                    {
                        para = paras[0];
                    }
                    // A new paragraph closes the previous paragraph's list before starting its
                    // own.
                    if (inList)
                    {
                        html += "</ul>";
                    }
                    if (firstParagraph)
                    {
                        firstParagraph = false;
                    }
                    else
                    {
                        html += "<br/>";
                    }
                    // BuildParagraphStyle inserts the paragraph's style attribute into the <div>
                    // tag.
                    html += BuildParagraphStyle("<div>", para, shape);
                    string bullet = GetBulletMarkup(para);
                    inList = bullet != null;
                    // A bulleted paragraph starts with a break pending, so its first run opens
                    // with <br /> after the <ul> markup.
                    pendingBreak = inList;
                    html += inList ? bullet : string.Empty;
                }
                else if (item is Txt)
                {
                    Txt txt = (Txt)item;
                    textChunk = FormatTextRun(txt.Value, inList, pendingBreak, character, para, shape.Diagram);
                    html += textChunk.Html;
                    // The list and break state returned by FormatTextRun carries into the next
                    // run.
                    inList = textChunk.InList;
                    pendingBreak = textChunk.PendingBreak;
                }
                else if (item is Fld)
                {
                    Fld field = (Fld)item;
                    string fieldValue = field.Value;
                    // Only the text between the first > and the following < is kept, so a field
                    // value of <a>Page 1</a> yields Page 1; a value without such a pair writes
                    // nothing.
                    int tagEnd = fieldValue.IndexOf('>');
                    fieldText = null;
                    if (tagEnd != -1)
                    {
                        string rest = fieldValue.Substring(tagEnd + 1);
                        int tagStart = rest.IndexOf('<');
                        if (tagStart != -1)
                        {
                            fieldText = rest.Substring(0, tagStart);
                        }
                    }
                    if (fieldText != null)
                    {
                        fieldChunk = FormatTextRun(fieldText, inList, pendingBreak, character, para, shape.Diagram);
                        html += fieldChunk.Html;
                        inList = fieldChunk.InList;
                        pendingBreak = fieldChunk.PendingBreak;
                    }
                }
            }
        }
        // A list still open at the end is closed, and a trailing <br/> follows when any paragraph
        // marker was seen.
        if (inList)
        {
            html += "</ul>";
        }
        string tail = firstParagraph ? string.Empty : "<br/>";
        html += tail;
        // The whole result is wrapped in one inline div.
        return WrapWithTag(html, "div", "style=\"display:inline;\"");
    }
    #endregion
    #region Connect
    public static Point2D GetShapeSize(Shape shape)
    {
        double width = ToPoints(shape.InheritXForm.Width.Value);
        double height = ToPoints(shape.InheritXForm.Height.Value);
        // A zero side with a positive other side becomes 1, so relative coordinates do not divide
        // by zero for a flat box: width 0 and height 2 give (1, 203.2). Both zero stay zero.
        return new Point2D(width == 0 && height > 0 ? 1 : width, height == 0 && width > 0 ? 1 : height);
    }

    /*
     * 获取节点中的点
     */
    public static Point2D ComputeShapeOffset(Shape shape, double pageHeight, bool applyRotation)
    {
        XForm xForm = shape.InheritXForm;
        double locPinY, locPinX, height, rotation, dx, dy, width, left, top, cos, sin;
        // Unset cells fall back to 0; set ones come back scaled to output units, so pageHeight
        // must already be in output units.
        double pinX = GetLengthOrDefault(xForm.PinX, 0.0);
        double pinY = GetLengthOrDefault(xForm.PinY, 0.0);
        locPinY = GetLengthOrDefault(xForm.LocPinY, 0.0);
        locPinX = GetLengthOrDefault(xForm.LocPinX, 0.0);
        width = GetLengthOrDefault(xForm.Width, 0.0);
        height = GetLengthOrDefault(xForm.Height, 0.0);
        // left is the pin minus its local offset; top flips the y axis, so page height 1000, pin
        // 300, height 100 and local pin 50 give top 1000 - (300 + 50) = 650.
        left = pinX - locPinX;
        top = pageHeight - (pinY + (height - locPinY));
        if (applyRotation)
        {
            // The rotation adjustment applies only when the local pin is off the shape's centre
            // and the total rotation is not zero; a centred pin keeps the unrotated corner.
            if (locPinY != height / 2.0 || locPinX != width / 2.0)
            {
                rotation = GetTotalRotation(shape);
                if (rotation != 0)
                {
                    // dx and dy are the centre's offset from the pin, dy in flipped y; the
                    // returned corner is shifted by the difference between that offset and its
                    // copy rotated by 360 minus the rotation.
                    dx = width / 2.0 - locPinX;
                    dy = locPinY - height / 2.0;
                    cos = System.Math.Cos((360 - rotation) * System.Math.PI / 180);
                    sin = System.Math.Sin((360 - rotation) * System.Math.PI / 180);
                    return new Point2D(left + dx - (dx * cos - dy * sin), dx * sin + dy * cos + top - dy);
                }
            }
        }
        return new Point2D(left, top);
    }
    #endregion
    /// <summary>
    /// Builds a positioned text box for the shape under parent and returns it, or null when there
    /// is no text to show. Coordinates are in output units inside the parent's frame, with y
    /// measured down from its top.
    /// </summary>
    public static TreeNode3 CreateTextNode(Shape shape, CanvasFactory factory, TreeNode3 parent, Dictionary<string, string> baseStyles, Point2D size)
    {
        Dictionary<string, string> styles;
        TextXForm textXForm = shape.InheritTextXForm;
        double txtHeight;
        // Text size defaults to size, the local pin to the text block's centre and the pin to the
        // local pin, so an all-default text block starts at left 0 with its bottom on the parent's
        // bottom edge.
        double txtWidth = GetLengthOrDefault(textXForm.TxtWidth, size.GetX());
        txtHeight = GetLengthOrDefault(textXForm.TxtHeight, size.GetY());
        string text;
        double rotation, textRotation, top, left;
        ShapeFrame frame;
        double txtLocPinX = GetLengthOrDefault(textXForm.TxtLocPinX, txtWidth / 2);
        double txtLocPinY = GetLengthOrDefault(textXForm.TxtLocPinY, txtHeight / 2);
        double txtAngle;
        ShapeFrame parentFrame;
        double txtPinX = GetLengthOrDefault(textXForm.TxtPinX, txtLocPinX);
        double txtPinY = GetLengthOrDefault(textXForm.TxtPinY, txtLocPinY);
        // GetLengthInPoints keeps the angle as stored unless its unit is PT, and the rotation
        // below treats it as radians.
        txtAngle = GetLengthInPoints(textXForm.TxtAngle, 0);
        // The base styles are copied so RenderShapeText can add keys without changing the caller's
        // dictionary.
        styles = CloneDictionary(baseStyles);
        // A text block narrower or shorter than one unit counts as small, which leaves overflow
        // unset for the default below.
        text = RenderShapeText(shape, styles, txtWidth < 1 || txtHeight < 1);
        if (text != null && text.Length > 0)
        {
            // Three entries, with keys and value from StringResources, are set once there is text
            // to show.
            styles[StringResources.ResourceText38] = StringResources.ResourceText13;
            styles[StringResources.ResourceText63] = StringResources.ResourceText13;
            styles[StringResources.ResourceText46] = StringResources.ResourceText13;
            // The defaults fill in only what RenderShapeText did not set: vertical text has no
            // inter_valign and small text has no overflow.
            if (!styles.ContainsKey("inter_align"))
            {
                styles["inter_align"] = "center";
            }
            if (!styles.ContainsKey("inter_valign"))
            {
                styles["inter_valign"] = "top";
            }
            if (!styles.ContainsKey("overflow"))
            {
                styles["overflow"] = "visible";
            }
            // Two entries are dropped from the copied styles before the style string is built.
            styles.Remove(StringTable.GetString2(-231428200));
            styles.Remove(StringTable.GetString2(-231428101));
            rotation = GetTotalRotation(shape);
            if (txtAngle != 0)
            {
                // The text angle in radians becomes degrees counted the other way, then the
                // shape's total rotation is added modulo 360 and rounded to two decimals: π/2 on
                // an unrotated shape gives 270. Only a non-zero result is written.
                textRotation = 360 - txtAngle * 180 / System.Math.PI;
                textRotation = System.Math.Round((textRotation + rotation) % 360 * 100) / 100;
                if (textRotation != 0)
                {
                    styles[StringTable.GetString2(-231428215)] = textRotation.ToString();
                }
            }
            // The style attribute is left open here and closed with a quote in the AddTextBox
            // call.
            string style = "style=\"" + JoinAttributes(styles, ":");
            // Pins count upward from the parent's bottom, so top is the parent height minus the
            // text block's upper edge.
            top = parent.GetFormat().Height() - (txtPinY + txtHeight - txtLocPinY);
            left = txtPinX - txtLocPinX;
            double centerX, centerY;
            // GetTotalRotation returns values in [0, 360), so this covers every non-zero rotation;
            // the text frame is then turned about the parent's centre.
            if (rotation > 0)
            {
                frame = new ShapeFrame(left, top, txtWidth, txtHeight);
                parentFrame = parent.GetFormat();
                centerX = parentFrame.Width() / 2.0;
                centerY = parentFrame.Height() / 2.0;
                RotateFrame(frame, rotation, centerX, centerY);
                left = frame.GetX();
                top = frame.GetY();
            }
            // All four box values are rounded to two decimals when the node is created.
            TreeNode3 node = factory.AddTextBox(parent, null, text, System.Math.Round(left * 100) / 100, System.Math.Round(top * 100) / 100, System.Math.Round(txtWidth * 100) / 100, System.Math.Round(txtHeight * 100) / 100, style + "\"", false);
            return node;
        }
        return null;
    }

    /**
     * 将横坐标为ox 纵坐标为oy 的点坐标旋转angle 度
     */
    public static void RotateFrame(ShapeFrame frame, double angle, double centerX, double centerY)
    {
        // Degrees to radians via π/180.
        angle = 0.017453292519943295 * angle;
        double cos = System.Math.Cos(angle);
        double sin = System.Math.Sin(angle);
        // The frame's centre is rotated about (centerX, centerY) and the corner is set back from
        // it by half the size, rounded to whole units, so the frame keeps its size.
        double dx = frame.CenterX() - centerX;
        double dy = frame.CenterY() - centerY;
        // Example: centre (150, 100) turned 90 degrees about (100, 100) becomes (100, 150), and a
        // 20 by 10 frame then gets x 90 and y 145. With y pointing down this turns clockwise on
        // screen.
        double rotatedX = dx * cos - dy * sin;
        double rotatedY = dy * cos + dx * sin;
        frame.SetX(System.Math.Round(rotatedX + centerX - frame.Width() / 2.0));
        frame.SetY(System.Math.Round(rotatedY + centerY - frame.Height() / 2.0));
    }

    /*
     * 克隆map
     */
    public static Dictionary<string, string> CloneDictionary(Dictionary<string, string> source)
    {
        // Shallow copy that uses the default key comparer, whatever comparer the source used.
        Dictionary<string, string> copy = new Dictionary<string, string>();
        foreach (KeyValuePair<string, string> entry in source)
        {
            copy.Add(entry.Key, entry.Value);
        }
        return copy;
    }

    /*
     * 数学公式图形方法计算
     */
    public static void ApplyShapeBehavior(Shape shape, TreeNode3 node, string style)
    {
        string masterName = string.Empty;
        string name = shape.NameU;
        if (shape.MasterShape != null)
        {
            masterName = shape.MasterShape.NameU;
        }
        // The shape's own name or its master's name is matched by prefix; .SquareBottom is tested
        // first and only the first match is applied.
        if (name.StartsWith(".SquareBottom") || masterName.StartsWith(".SquareBottom"))
        {
            ApplySquareBottomLabel(shape, node, style);
            return;
        }
        if (name.StartsWith(".CircleRight") || masterName.StartsWith(".CircleRight"))
        {
            ApplyCircleRightLabel(shape, node);
            return;
        }
    }
    private static void ApplySquareBottomLabel(Shape shape, TreeNode3 node, string style)
    {
        // The formula text of the first control replaces these defaults when the shape has
        // controls.
        string controlX = ".SquareBottom.Y1", controlY = "Geometry1.Y2+(-0.5001)";
        ControlCollection controls = shape.Controls;
        if (controls != null && controls.Count > 0)
        {
            Control control = controls[0];
            controlX = control.X.UnitFormula.F;
            controlY = control.Y.UnitFormula.F;
        }
        ShapeFrame frame;
        frame = node.GetFormat();
        // Known geometry references are removed from the formulas; double.Parse below uses the
        // current culture and throws when the remaining text is not a number.
        controlX = controlX.Replace("Geometry2.X1+", string.Empty).Replace("Geometry1.X2*", string.Empty);
        controlY = controlY.Replace("Geometry3.Y2+", string.Empty);
        if (controlX.Equals("Width*50%"))
        {
            controlX = ".SquareBottom.Y1";
        }
        if (controlY.Equals("Width*50%"))
        {
            controlY = "Geometry1.Y2+(-0.5001)";
        }
        if (controlY.Contains("Geometry1.Y2+"))
        {
            controlY = "Geometry1.Y2+(-0.5001)";
        }
        string strokeWeight = null;
        // The stroke weight is the text after strokeWeight: in the last matching entry of the
        // semicolon-separated style; 3 is used when none is found.
        string[] entries = style.Split(';');
        foreach (string entry in entries)
        {
            string trimmed = entry.Trim();
            if (trimmed != null && trimmed.Length > 0 && trimmed.StartsWith("strokeWeight"))
            {
                strokeWeight = trimmed.Replace("strokeWeight:", string.Empty);
            }
        }
        if (strokeWeight == null || strokeWeight.Length == 0)
        {
            strokeWeight = "3";
        }
        double weight = double.Parse(strokeWeight);
        double x = double.Parse(controlX);
        double y = double.Parse(controlY);
        double height = frame.Height();
        // Width 200, x 0.5, height 100, y 0.25 and weight 2 give a label at (20 + 50, 100 - 25 -
        // 1) = (70, 74).
        double labelX = frame.Width() * 0.1 + x * 100;
        double labelY = height - height * y - weight / 2;
        node.GetFormat().Label(new Point2D(labelX, labelY));
    }
    private static void ApplyCircleRightLabel(Shape shape, TreeNode3 node)
    {
        string controlX = ".CircleRight.A1_1.X", controlY = ".CircleRight.A1_1.Y";
        ControlCollection controls = shape.Controls;
        if (controls != null && controls.Count > 0)
        {
            Control control = controls[0];
            controlX = control.X.UnitFormula.F;
            controlY = control.Y.UnitFormula.F;
        }
        ShapeFrame frame = node.GetFormat();
        controlX = controlX.Replace("Geometry2.X1+", string.Empty).Replace("Geometry1.X2*", string.Empty);
        controlY = controlY.Replace("Geometry3.Y2+", string.Empty);
        if (controlX.Equals("Width*50%") || controlX.Equals(string.Empty))
        {
            controlX = ".CircleRight.A1_1.X";
        }
        if (controlY.Equals("Width*50%") || controlY.Equals(string.Empty))
        {
            controlY = ".CircleRight.A1_1.Y";
        }
        if (controlY.Contains("Geometry3.Y2+"))
        {
            controlY = ".CircleRight.A1_1.Y";
        }
        // Same parsing rule as the square label: the remaining formula text must be a number in
        // the current culture.
        double x = double.Parse(controlX);
        double y = double.Parse(controlY);
        double height = frame.Height();
        // Same placement as the square label without the stroke adjustment: width 200, x 0.5,
        // height 100 and y 0.25 give (70, 75).
        double labelX = frame.Width() * 0.1 + x * 100;
        double labelY = height - height * y;
        node.GetFormat().Label(new Point2D(labelX, labelY));
    }
    public static Dictionary<string, string> BuildShapeAttributes(Shape shape, Page page)
    {
        // Most entries are added with Add, which throws ArgumentException on a repeated key, so
        // the order of the steps below and the keys the background merge brings in matter.
        Dictionary<string, string> attributes = new Dictionary<string, string>();
        attributes.Add(StringTable.GetString2(-231427809), shape.ID.ToString());
        // Fill and line come from ResolveFill and ResolveLine here, while the helpers below read
        // the Inherit properties.
        Fill fill = shape.ResolveFill();
        Line line = shape.ResolveLine();
        TextBlock textBlock = shape.InheritTextBlock;
        XForm xForm = shape.InheritXForm;
        double width = ToPoints(xForm.Width.Value);
        double height = ToPoints(xForm.Height.Value);
        // Rotation is written only when the Angle cell is set and the rounded total rotation is
        // not zero.
        if (!xForm.Angle.IsDefault)
        {
            double rotation = GetTotalRotation(shape);
            rotation = System.Math.Round(rotation);
            if (rotation != 0)
            {
                attributes.Add(StringTable.GetString2(-231428215), rotation.ToString());
            }
        }
        string foreground = fill.FillForegnd.Value;
        int fillPattern = fill.FillPattern.Value;
        // A non-zero fill pattern with a colour writes that colour; otherwise a fixed value from
        // the string table goes under the same key.
        if (fillPattern != 0 && foreground != null && foreground.Length > 0)
        {
            attributes.Add(StringTable.GetString2(-231427947), foreground);
        }
        else
        {
            attributes.Add(StringTable.GetString2(-231427947), StringTable.GetString2(-231427594));
        }
        // GetFillColor gives the last gradient stop or, for patterns 25 and up, the background
        // colour; the pattern name is added only together with such a colour.
        string fillColor = GetFillColor(shape);
        if (fillColor != null && fillColor.Length > 0)
        {
            attributes.Add(StringTable.GetString2(-231428322), fillColor);
            string patternName = GetFillPatternName(shape);
            if (patternName != null && patternName != StringTable.GetString2(-231428767))
            {
                attributes.Add(StringTable.GetString2(-231431710), patternName);
            }
        }
        else
        {
            attributes.Add(StringTable.GetString2(-231428322), StringTable.GetString2(-231427594));
        }
        if (!fill.FillForegndTrans.IsDefault)
        {
            // Opacities are written only when below 100; a FillForegndTrans of 0.3 writes 70.
            double fillOpacity = ToOpacityPercent(fill.FillForegndTrans.Value);
            if (fillOpacity < 100)
            {
                attributes.Add(StringTable.GetString2(-231431734), fillOpacity.ToString());
            }
        }
        if (!line.LineColorTrans.IsDefault)
        {
            double lineOpacity = ToOpacityPercent(line.LineColorTrans.Value);
            if (lineOpacity < 100)
            {
                attributes.Add(StringTable.GetString2(-231431724), lineOpacity.ToString());
            }
        }
        // The background entries are merged with the indexer, overwriting earlier keys; when one
        // of them starts with a given prefix an extra flag is added first.
        Dictionary<string, string> background = BuildBackgroundAttributes(shape, page);
        if (background.ContainsKey(StringTable.GetString2(-231428200)) && background[StringTable.GetString2(-231428200)].StartsWith(StringTable.GetString2(-231431776)))
        {
            attributes.Add(StringTable.GetString2(-231428452), StringTable.GetString2(-231430849));
        }
        foreach (string key in background.Keys)
        {
            attributes[key] = background[key];
        }
        // Dash entries follow HasDashPattern; GetDashArray can still return null, in which case
        // only the flag is written.
        if (HasDashPattern(shape))
        {
            attributes.Add(StringTable.GetString2(-231427998), StringTable.GetString2(-231419467));
            string dashArray = GetDashArray(shape);
            if (dashArray != null)
            {
                attributes.Add(StringTable.GetString2(-231427977), dashArray);
            }
        }
        string lineColor = GetLineColor(line);
        double lineTransparency = line.LineColorTrans.Value;
        // A line with transparency exactly 1 gets no colour entry.
        if (lineColor != null && lineColor.Length > 0 && lineTransparency != 1)
        {
            attributes.Add(StringTable.GetString2(-231428363), lineColor);
        }
        // Line weight is rounded to whole units and left out when it equals 1.
        int lineWeight = (int)System.Math.Round(GetLineWeightPoints(line));
        if (lineWeight != 1)
        {
            attributes.Add(StringTable.GetString2(-231428409), lineWeight.ToString());
        }
        // Shadow is flagged when the shadow pattern is set (not int.MinValue) and not 0.
        if (fill.ShdwPattern.Value != int.MinValue && fill.ShdwPattern.Value != 0)
        {
            attributes.Add(StringTable.GetString2(-231428500), StringTable.GetString2(-231419467));
        }
        // Margins are written only when their rounded value is positive.
        int topMargin = (int)System.Math.Round(GetTopMargin(textBlock));
        if (topMargin > 0)
        {
            attributes.Add(StringTable.GetString2(-231428549), topMargin.ToString());
        }
        int bottomMargin = (int)System.Math.Round(GetBottomMargin(textBlock));
        if (bottomMargin > 0)
        {
            attributes.Add(StringTable.GetString2(-231428494), bottomMargin.ToString());
        }
        int leftMargin = (int)System.Math.Round(GetLeftMargin(textBlock));
        if (leftMargin > 0)
        {
            attributes.Add(StringTable.GetString2(-231428514), leftMargin.ToString());
        }
        int rightMargin = (int)System.Math.Round(GetRightMargin(textBlock));
        if (rightMargin > 0)
        {
            attributes.Add(StringTable.GetString2(-231428568), rightMargin.ToString());
        }
        string marker = GetMarkerShape();
        if (marker != StringResources.ResourceText71)
        {
            attributes.Add(StringResources.ResourceText24, marker);
        }
        // Flip flags are written only for an explicit BOOL.True.
        if (xForm.FlipX.Value == BOOL.True)
        {
            attributes.Add(StringResources.ResourceText43, StringTable.GetString2(-231419467));
        }
        if (xForm.FlipY.Value == BOOL.True)
        {
            attributes.Add(StringResources.ResourceText44, StringTable.GetString2(-231419467));
        }
        // Vertical text adds its own flag and fills three keys only where nothing earlier wrote
        // them.
        if (IsVerticalText(shape))
        {
            attributes.Add(StringResources.ResourceText45, StringTable.GetString2(-231431755));
            if (!attributes.ContainsKey(StringTable.GetString2(-231427986)))
            {
                attributes[StringTable.GetString2(-231427986)] = StringTable.GetString2(-231427615);
            }
            if (!attributes.ContainsKey(StringTable.GetString2(-231428446)))
            {
                attributes[StringTable.GetString2(-231428446)] = StringTable.GetString2(-231427604);
            }
            if (!attributes.ContainsKey(StringTable.GetString2(-231428452)))
            {
                attributes[StringTable.GetString2(-231428452)] = StringTable.GetString2(-231430849);
            }
        }
        // Connection points are written as fractions of the shape size; if anything in this block
        // throws, the key is left out and the rest of the dictionary is kept.
        try
        {
            List<Point2D> points = GetConnectionPoints(shape.InheritConnections, width, height);
            List<string> entries = new List<string>();
            if (points.Count > 0)
            {
                foreach (Point2D point in points)
                {
                    entries.Add(string.Concat(StringTable.GetString2(-231431801), point.GetX(), StringTable.GetString2(-231421945), point.GetY(), StringTable.GetString2(-231431777)));
                }
            }
            attributes[StringTable.GetString2(-231430513)] = StringTable.GetString2(-231431801) + string.Join(StringTable.GetString2(-231421945), entries) + StringTable.GetString2(-231431791);
        }
        catch (Exception)
        {
        }
        // AddTextBackground uses Add, so its keys must not be present already.
        AddTextBackground(attributes, shape);
        return attributes;
    }
    public static Dictionary<string, string> BuildShapeStyle(Shape shape, Page page, double pageHeight)
    {
        Dictionary<string, string> styles;
        Line line;
        string beginArrow, endArrow;
        TextBlock textBlock = shape.InheritTextBlock;
        // Reads InheritLine and InheritFill, unlike BuildShapeAttributes, which resolves them.
        line = shape.InheritLine;
        Dictionary<string, string> background;
        string lineColor, foreground;
        Fill fill = shape.InheritFill;
        styles = new Dictionary<string, string>();
        styles.Add(StringResources.ResourceText10, shape.ID.ToString());
        // Background entries are copied in first with the indexer, so the later Add calls must use
        // keys that BuildBackgroundAttributes does not produce.
        background = BuildBackgroundAttributes(shape, page);
        if (background != null && !object.Equals(background, string.Empty))
        {
            foreach (string key in background.Keys)
            {
                styles[key] = background[key];
            }
        }
        string dashArray;
        if (HasDashPattern(shape))
        {
            styles.Add(StringResources.ResourceText22, "true");
            dashArray = GetDashArray(shape);
            if (dashArray != null)
            {
                styles.Add(StringResources.ResourceText23, dashArray);
            }
        }
        beginArrow = GetArrowName(line, true);
        if (beginArrow != null)
        {
            // An arrow name carrying the given prefix has it removed and a companion key set to
            // none; the arrow itself is written whenever GetArrowName returns a name.
            if (beginArrow.StartsWith(StringResources.ResourceText81))
            {
                beginArrow = beginArrow.Substring(StringResources.ResourceText81.Length);
                styles.Add(StringResources.ResourceText61, "none");
            }
            styles.Add(StringResources.ResourceText60, beginArrow);
        }
        endArrow = GetArrowName(line, false);
        if (endArrow != null)
        {
            if (endArrow.StartsWith(StringResources.ResourceText81))
            {
                endArrow = endArrow.Substring(StringResources.ResourceText81.Length);
                styles.Add(StringResources.ResourceText26, "none");
            }
            styles.Add(StringResources.ResourceText25, endArrow);
        }
        int beginArrowSize = (int)System.Math.Round(GetArrowSize(line, true));
        // Arrow sizes of 6 are left out.
        if (beginArrowSize != 6)
        {
            styles.Add(StringResources.ResourceText62, beginArrowSize.ToString());
        }
        int endArrowSize = (int)System.Math.Round(GetArrowSize(line, false));
        if (endArrowSize != 6)
        {
            styles.Add(StringResources.ResourceText27, endArrowSize.ToString());
        }
        int lineWeight = (int)System.Math.Round(GetLineWeightPoints(line));
        if (lineWeight != 1)
        {
            styles.Add(StringResources.ResourceText64, lineWeight.ToString());
        }
        lineColor = GetLineColor(line);
        // Unlike BuildShapeAttributes, line transparency is not checked, so the colour is written
        // whenever GetLineColor returns text, including none.
        if (lineColor != null && lineColor.Length > 0)
        {
            styles.Add(StringResources.ResourceText63, lineColor);
        }
        if (fill.ShdwPattern.Value != int.MinValue && fill.ShdwPattern.Value != 0)
        {
            styles.Add(StringResources.ResourceText54, StringResources.ResourceText09);
        }
        // Shapes recognised by name prefix as logic shapes get a marker entry and their foreground
        // colour.
        if (IsLogicShapeName(GetShapeName(shape)))
        {
            styles.Add(StringResources.ResourceText53, StringResources.ResourceText74);
            foreground = fill.FillForegnd.Value;
            if (foreground != null && foreground.Length > 0)
            {
                styles.Add(StringResources.ResourceText38, foreground);
            }
        }
        // All four margins are written even when zero or negative; a margin of 0.1 gives 10.16 / 2
        // - 2.8 = 2.28, rounded to 2.
        int topMargin = (int)System.Math.Round(GetTopMargin(textBlock));
        styles.Add(StringResources.ResourceText59, topMargin.ToString());
        int bottomMargin = (int)System.Math.Round(GetBottomMargin(textBlock));
        styles.Add(StringResources.ResourceText56, bottomMargin.ToString());
        int leftMargin = (int)System.Math.Round(GetLeftMargin(textBlock));
        styles.Add(StringResources.ResourceText57, leftMargin.ToString());
        int rightMargin = (int)System.Math.Round(GetRightMargin(textBlock));
        styles.Add(StringResources.ResourceText58, rightMargin.ToString());
        string verticalAlign = GetVerticalAlignStyle(shape);
        styles.Add(StringResources.ResourceText66, verticalAlign);
        // overflow is forced to visible, overwriting any earlier value.
        styles["overflow"] = "visible";
        AddTextBackground(styles, shape);
        return styles;
    }
    private static double GetLineWeightPoints(Line line)
    {
        double weight = 1;
        if (line.LineWeight.Value != Double.MinValue)
        {
            weight = line.LineWeight.Value * InchToUnitFactor;
        }
        // An unset weight gives 1; set weights are scaled to output units and doubled when below
        // 1, so 0.005 becomes 0.508 and then 1.016.
        if (weight < 1)
        {
            weight *= 2;
        }
        return weight;
    }

    public static double GetArrowSize(Line line, bool begin)
    {
        int sizeIndex = 4;
        if (begin)
        {
            sizeIndex = (int)line.BeginArrowSize.Value;
        }
        else
        {
            sizeIndex = (int)line.EndArrowSize.Value;
        }
        double size = 4;
        // The size enum value indexes StringResources.PageScaleValues; an index outside the list
        // gives 4, otherwise the listed value is used.
        if (sizeIndex >= 0 && sizeIndex < StringResources.PageScaleValues.Count)
        {
            size = (double)StringResources.PageScaleValues[sizeIndex];
        }
        return size;
    }

    public static string GetArrowName(Line line, bool begin)
    {
        int arrow = 0;
        if (begin)
        {
            arrow = line.BeginArrow.Value;
        }
        else
        {
            arrow = line.EndArrow.Value;
        }
        string name = null;
        if (StringResources.ScaleLabelTable.ContainsKey(arrow))
        {
            name = StringResources.ScaleLabelTable[arrow];
        }
        // A positive arrow code missing from the table falls back to the entry for code 1; 0 or a
        // negative unknown code gives null, and the style builder then writes no arrow.
        if (arrow > 0 && name == null)
        {
            name = StringResources.ScaleLabelTable[1];
        }
        return name;
    }
    /// <summary>
    /// Option 即是使用的模板名称, 当没有显示控制时，查询<code>MasterShape</code>
    /// </summary>
    public static string GetShapeName(Shape shape)
    {
        // Falls back to the master's universal name only when the shape's own is null or empty;
        // the result can still be null, and IsLogicShapeName calls StartsWith on it directly.
        string name = shape.NameU;
        if (name == null || name.Length == 0)
        {
            if (shape.MasterShape != null)
            {
                name = shape.MasterShape.NameU;
            }
        }
        return name;
    }
    private static bool IsLogicShapeName(string name)
    {
        // Prefix match with the culture-sensitive StartsWith(string), so a name such as ORDER also
        // matches OR.
        string[] prefixes = { "AND", "OR", "XOR", "Text_Concat", "Text_Add", "Text_Multiply", "Sum", "Product", "Quotient", "in_⊄", "in_∉", "in_to", "R-Subtraction" };
        foreach (string prefix in prefixes)
        {
            if (name.StartsWith(prefix))
            {
                return true;
            }
        }
        return false;
    }

    public static double GetTotalRotation(Shape shape)
    {
        // GetRotationDegrees gives 360 minus the angle in degrees, so an unrotated shape yields
        // 360, which % 360 turns into 0.
        double rotation = GetRotationDegrees(shape);
        rotation = (double)rotation * 100 / 100;
        rotation %= 360;
        // Each ancestor's rotation is added and reduced modulo 360; every term is non-negative
        // after its own reduction, so the total stays in [0, 360). A 30 degree shape inside a 30
        // degree group gives 330 + 330 = 660, which becomes 300.
        for (Shape parent = shape.ParentShape; parent != null; parent = parent.ParentShape)
        {
            double parentRotation = GetRotationDegrees(parent);
            parentRotation = parentRotation * 100 / 100;
            parentRotation %= 360;
            rotation += parentRotation;
            rotation %= 360;
        }
        return rotation;
    }
    private static void AddTextBackground(Dictionary<string, string> styles, Shape shape)
    {
        TextBlock textBlock = shape.InheritTextBlock;
        string background = textBlock.TextBkgnd.Value;
        // A text background is written when set and when TextBkgndTrans is not exactly 1. Both
        // entries here use Add, so callers must not have written these keys before.
        if (background != null && background.Length > 0 && textBlock.TextBkgndTrans.Value != 1.0)
        {
            styles.Add(StringResources.ResourceText49, background);
        }
        Line line = shape.InheritLine;
        // One of two fixed values records whether the line's Rounding is positive.
        styles.Add(StringResources.ResourceText67, line.Rounding.Value > 0 ? StringResources.ResourceText09 : StringResources.ResourceText08);
    }
    /*
     * 获取以100% Zoom of the image 为基准的ConnectionPoint
     */
    public static List<Point2D> GetConnectionPoints(ConnectionCollection connections, double width, double height)
    {
        List<Point2D> points = new List<Point2D>();
        if (connections != null && connections.Count > 0)
        {
            foreach (Connection connection in connections)
            {
                // x is a fraction of the width and y is flipped to count from the top: width 200
                // and X 1 give 101.6 / 200, rounded to 0.51; height 100 and Y 0.25 give 1 - 0.254,
                // rounded to 0.75. A zero size gives infinity or NaN rather than an exception.
                double x = System.Math.Round(ToPoints(connection.X.Value) / width, 2);
                double y = System.Math.Round(1 - ToPoints(connection.Y.Value) / height, 2);
                points.Add(new Point2D(x, y));
            }
        }
        return points;
    }
    private static string GetMarkerShape()
    {
        return StringResources.ResourceText71;
    }
    /*
     * 获取文本上边距
     */
    private static double GetTopMargin(TextBlock textBlock)
    {
        return ToMarginValue(ToPoints(textBlock.TopMargin.Value));
    }

    /*
     * 获取文本下边距
     */
    private static double GetBottomMargin(TextBlock textBlock)
    {
        return ToMarginValue(ToPoints(textBlock.BottomMargin.Value));
    }

    /*
     * 获取文本左边距
     */
    private static double GetLeftMargin(TextBlock textBlock)
    {
        return ToMarginValue(ToPoints(textBlock.LeftMargin.Value));
    }

    /*
     * 获取文本右边距
     */
    private static double GetRightMargin(TextBlock textBlock)
    {
        return ToMarginValue(ToPoints(textBlock.RightMargin.Value));
    }

    /*
     * 获取文本边距数值
     */
    private static double ToMarginValue(double value)
    {
        // Halves the margin in output units and subtracts 2.8 without rounding; callers round the
        // result, and small margins come out negative.
        return (value / 2 - 2.8) * 100 / 100;
    }

    public static string GetLineColor(Line line)
    {
        string color;
        // The default line pattern reads as no line and gives none; any other pattern returns the
        // line colour, which may be null or empty.
        if (line.LinePattern.Value == default(LinePatternValue))
        {
            color = "none";
        }
        else
        {
            color = line.LineColor.Value;
        }
        return color;
    }
    public static string GetDashArray(Shape shape)
    {
        List<double> pattern;
        int index;
        string result = null;
        StringBuilder builder;
        Line line = shape.InheritLine;
        LinePatternValue linePattern = line.LinePattern.Value;
        // The pattern enum selects a list from ArrowSpecTable.ArrowSpecs; each entry is written
        // with two decimals and a pt suffix, so [3, 1] gives 3.00pt 1.00pt, with the current
        // culture's decimal separator. A null or empty list gives null.
        pattern = GetDashPattern((int)linePattern);
        if (pattern != null && pattern.Count > 0)
        {
            builder = new StringBuilder();
            for (index = 0; index < pattern.Count; index++)
            {
                builder.Append(((double)pattern[index]).ToString("0.00") + "pt ");
            }
            result = builder.ToString().Trim();
        }
        return result;
    }

    public static List<double> GetDashPattern(int linePattern)
    {
        // Patterns 0 through 23 index the table directly; any other value uses entry 0.
        if (linePattern >= 0 && linePattern <= 23)
        {
            return ArrowSpecTable.ArrowSpecs[linePattern];
        }
        return ArrowSpecTable.ArrowSpecs[0];
    }
    private static bool HasDashPattern(Shape shape)
    {
        bool result = false;
        Line line = shape.InheritLine;
        LinePatternValue linePattern = line.LinePattern.Value;
        // A dash is used only for a set pattern that is neither the default enum value nor Solid.
        if (!line.LinePattern.IsDefault && linePattern != default(LinePatternValue) && linePattern != LinePatternValue.Solid)
        {
            return true;
        }
        return result;
    }
    private static Dictionary<string, string> BuildBackgroundAttributes(Shape shape, Page page)
    {
        Dictionary<string, string> attributes = new Dictionary<string, string>();
        // Shapes for which IsExcludedShape is false get CreateEmptyAttributes; the others get
        // either an embedded image or a compressed geometry path.
        if (IsExcludedShape(page, shape))
        {
            if (shape.Type == TypeValue.Foreign)
            {
                // The shape's own image bytes win; the master's are used only when the shape has
                // none.
                if (shape.ForeignData.ImageData != null || shape.MasterShape != null && shape.MasterShape.ForeignData.ImageData != null)
                {
                    byte[] imageData = shape.ForeignData.ImageData;
                    if (imageData == null)
                    {
                        imageData = shape.MasterShape.ForeignData.ImageData;
                    }
                    attributes[StringTable.GetString2(-231428200)] = StringTable.GetString2(-231428101);
                    attributes[StringTable.GetString2(-231448765)] = StringTable.GetString2(-231448752);
                    string format = StringTable.GetString2(-231414093);
                    // The compression type is read from the shape's own ForeignData even when the
                    // bytes came from the master.
                    CompressionType compression = shape.ForeignData.CompressionType;
                    // GIF, JPEG, PNG and TIFF bytes are embedded as stored under their lower-cased
                    // format name; other data first goes through ResizeToPngDimensions with 100
                    // and 100 and gets a fixed format name.
                    if (compression == CompressionType.GIF || compression == CompressionType.JPEG || compression == CompressionType.PNG || compression == CompressionType.TIFF)
                    {
                        format = DiagramValueConverter.FormatCompressionType(compression).ToLower();
                    }
                    else
                    {
                        imageData = ImageFormatDetector.ResizeToPngDimensions(imageData, 100.0, 100.0);
                        format = StringTable.GetString2(-231414093);
                    }
                    // The bytes are Base64-encoded and joined with fixed prefix and separator
                    // strings into one value.
                    string encoded = System.Convert.ToBase64String(imageData);
                    attributes[StringTable.GetString2(-231428101)] = StringTable.GetString2(-231429967) + format + StringTable.GetString2(-231421945) + encoded;
                    return attributes;
                }
            }
            string path = BuildGeometryPath(shape);
            // A shape with no drawable commands leaves the dictionary empty.
            if (path == null || path.Length == 0)
            {
                return attributes;
            }
            // The path text is Deflate-compressed and Base64-encoded, then placed between fixed
            // strings.
            string compressed = CompressToBase64(path);
            attributes[StringTable.GetString2(-231428200)] = StringTable.GetString2(-231448796) + compressed + StringTable.GetString2(-231417482);
        }
        else
        {
            attributes = CreateEmptyAttributes();
        }
        return attributes;
    }
    public static Dictionary<string, string> CreateEmptyAttributes()
    {
        Dictionary<string, string> attributes = new Dictionary<string, string>();
        attributes.Add(StringTable.GetString2(-231429548), StringTable.GetString2(-231427594));
        return attributes;
    }

    [ConditionalWrite(true)]
    public static string CompressToBase64(String text)
    {
        // Null or empty input comes back unchanged.
        if (text == null || text.Length == 0)
        {
            return text;
        }
        byte[] bytes = Encoding.UTF8.GetBytes(text);
        byte[] compressed;
        using (MemoryStream ms = new MemoryStream())
        {
            // The DeflateStream is disposed before ms.ToArray so its final block is written into
            // the memory stream; reading earlier would lose the tail. The output is raw Deflate
            // with no zlib or gzip header.
            using (var ds = new System.IO.Compression.DeflateStream(ms, System.IO.Compression.CompressionMode.Compress))
            {
                ds.Write(bytes, 0, bytes.Length);
            }
            compressed = ms.ToArray();
        }
        return System.Convert.ToBase64String(compressed);
    }

    public static string BuildGeometryPath(Shape shape)
    {
        StringBuilder builder = new StringBuilder("[");
        int initialLength = builder.Length;
        int lastStyle = -1;
        // Two passes: first every geometry whose NoFill is not True, then every one whose NoFill
        // is not False, so filled outlines come before unfilled ones. lastStyle carries over
        // between passes, letting neighbouring geometries of the same style share one group.
        lastStyle = AppendGeometryCommands(shape, new Point2D(0, 0), builder, lastStyle, true);
        lastStyle = AppendGeometryCommands(shape, new Point2D(0, 0), builder, lastStyle, false);
        // Nothing appended means no drawable geometry and an empty string, which
        // BuildBackgroundAttributes treats as no background.
        if (builder.Length == initialLength)
        {
            return string.Empty;
        }
        else if (builder.Length > initialLength)
        {
            // The last open group is closed with its fill and stroke flags before the closing
            // bracket.
            AppendFillStroke(builder, lastStyle);
        }
        builder.Append("]");
        return builder.ToString();
    }

    private static int AppendGeometryCommands(Shape shape, Point2D origin, StringBuilder builder, int lastStyle, bool noFill)
    {
        string commands, rounding;
        GeomCollection geoms;
        Line line = shape.InheritLine;
        double radius = line.Rounding.Value;
        rounding = string.Empty;
        // A set, positive Rounding becomes a [BGN,r,...] prefix with the radius in output units,
        // repeated at the start of every group.
        if (!line.Rounding.IsDefault && radius > 0)
        {
            rounding = "[BGN,r," + radius * InchToUnitFactor + ",]";
        }
        geoms = shape.InheritGeoms;
        if (geoms != null && geoms.Count > 0)
        {
            foreach (Geom geom in geoms)
            {
                // A geometry belongs to this pass when MatchesBool(NoFill, noFill) is false.
                if (!MatchesBool(geom.NoFill.Value, noFill))
                {
                    commands = BuildPathCommands(origin, geom, shape);
                    // Geometries that produce no commands, such as hidden ones, neither open a
                    // group nor change lastStyle.
                    if (commands != null && commands.Length > 0)
                    {
                        int style = GetGeomStyle(geom);
                        // The first geometry opens a group; a style change closes the previous
                        // group with AppendFillStroke and opens another; the same style appends to
                        // the open group. Styles 1, 1, 2 give open, a, b, close(1), open, c, with
                        // the final close left to the caller.
                        if (lastStyle == -1)
                        {
                            builder.Append(StringTable.GetString2(-231448667) + rounding + StringTable.GetString2(-231431333));
                            builder.Append(commands);
                        }
                        else if (lastStyle != style)
                        {
                            AppendFillStroke(builder, lastStyle);
                            builder.Append(StringTable.GetString2(-231448667) + rounding + StringTable.GetString2(-231431333));
                            builder.Append(commands);
                        }
                        else
                        {
                            builder.Append(commands);
                        }
                        lastStyle = style;
                    }
                }
            }
        }
        return lastStyle;
    }
    public static List<Point2D> ComputeLinePoints(Shape shape, double pageHeight, Point2D start, double angle)
    {
        double x, y;
        Point2D point;
        GeomCollection geoms = shape.InheritGeoms;
        List<Point2D> points = new List<Point2D>();
        // A clone of start is always the first point in the list.
        points.Add(start.Clone());
        double moveX = 0;
        double moveY = 0;
        if (geoms != null && geoms.Count > 0)
        {
            foreach (Geom geom in geoms)
            {
                // Only geometries with an explicit NoShow of False contribute, and only their
                // MoveTo and LineTo rows are used.
                if (geom.NoShow.Value == BOOL.False)
                {
                    foreach (Coordinate coordinate in geom.CoordinateCol)
                    {
                        if (coordinate is MoveTo)
                        {
                            MoveTo moveTo = (MoveTo)coordinate;
                            // The latest MoveTo is the local origin for the LineTo rows after it.
                            moveX = moveTo.X.Value;
                            moveY = moveTo.Y.Value;
                        }
                        else if (coordinate is LineTo)
                        {
                            LineTo lineTo = (LineTo)coordinate;
                            x = lineTo.X.Value;
                            y = lineTo.Y.Value;
                            point = new Point2D(x, y);
                            // A non-zero angle rotates the raw point about (0, 0) by 360 minus the
                            // angle, before the MoveTo offset is subtracted.
                            if (angle != 0)
                            {
                                double radians = (360 - angle) * System.Math.PI / 180;
                                RotateInPlace(point, System.Math.Cos(radians), System.Math.Sin(radians));
                            }
                            // Offsets from the MoveTo are scaled to output units, y inverted,
                            // added to start and rounded: start (100, 200), MoveTo (0, 0) and
                            // LineTo (1, 0.5) give (201.6, 149.2).
                            x = (point.GetX() - moveX) * InchToUnitFactor;
                            x += start.GetX();
                            y = (point.GetY() - moveY) * InchToUnitFactor * -1;
                            y += start.GetY();
                            x = System.Math.Round(x * 100) / 100;
                            y = System.Math.Round(y * 100) / 100;
                            point.SetX(x);
                            point.SetY(y);
                            points.Add(point);
                        }
                    }
                }
            }
        }
        return points;
    }
    public static List<Point2D> ComputeNurbsPoints(Shape shape, double pageHeight)
    {
        string formula;
        int index, knotIndex;
        string[] parts;
        GeomCollection geoms = shape.InheritGeoms;
        Point2D begin = GetBeginPoint(shape, pageHeight);
        double[] values;
        Point2D point;
        List<Point2D> points;
        char[] separators;
        Point2D end = GetEndPoint(shape, pageHeight);
        points = new List<Point2D>();
        if (geoms != null && geoms.Count > 0)
        {
            // Only the first geometry and its first NURBSTo row are read; the loop stops after
            // that row.
            Geom geom = geoms[0];
            foreach (Coordinate coordinate in geom.CoordinateCol)
            {
                if (coordinate is NURBSTo)
                {
                    NURBSTo nurbs = (NURBSTo)coordinate;
                    formula = nurbs.E.Value;
                    // The formula is reduced to numbers: keywords and parentheses removed,
                    // separators turned into spaces, then split. Any leftover token that is not a
                    // number makes double.Parse throw.
                    formula = Regex.Replace(formula, "IF|THEN|ELSE|NURBS", string.Empty);
                    formula = Regex.Replace(formula, "\\(|\\)", string.Empty);
                    formula = Regex.Replace(formula, ",", " ");
                    formula = Regex.Replace(formula, ",|;|\\[|\\]", " ");
                    separators = new char[1] { ' ' };
                    parts = formula.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                    values = new double[parts.Length];
                    for (index = 0; index < parts.Length; index++)
                    {
                        values[index] = double.Parse(parts[index]);
                    }
                    // Starting at index 2, each group of four values supplies a knot whose third
                    // and fourth values are used as x and y fractions; a group is read only while
                    // a value follows it.
                    for (knotIndex = 2; knotIndex + 4 < parts.Length; knotIndex += 4)
                    {
                        point = new Point2D();
                        double knotX = values[knotIndex + 2];
                        double knotY = values[knotIndex + 3];
                        // x spans at most 100 units: begin (50, 300), end x 250 and knot (0.5,
                        // 0.2) give scale 100, x 100 and y 300 - 20 = 280. Both are rounded to two
                        // decimals and then floored.
                        double distance = System.Math.Abs(end.GetX() - begin.GetX());
                        double scale = System.Math.Min(100, distance);
                        double x = begin.GetX() + scale * knotX;
                        point.SetX(System.Math.Floor(System.Math.Round(x * 100) / 100));
                        point.SetY(System.Math.Floor(System.Math.Round((begin.GetY() - 100 * knotY) * 100) / 100));
                        points.Add(point);
                    }
                    break;
                }
            }
        }
        return points;
    }
    /**
     * 图形中含有箭头处理
     **/
    public static void ApplyArcFlag(Shape shape, TreeNode3 node)
    {
        GeomCollection geoms = shape.InheritGeoms;
        if (geoms == null || geoms.Count == 0)
        {
            return;
        }
        // Only the first geometry is checked, and the suffix is added once however many ArcTo rows
        // it has.
        Geom geom = geoms[0];
        foreach (Coordinate coordinate in geom.CoordinateCol)
        {
            if (coordinate is ArcTo)
            {
                node.SetTitle(node.GetTitle() + " Arrow.shape");
                break;
            }
        }
    }


    /*
     * 将点旋转角度
     */
    private static void RotateInPlace(Point2D point, double cos, double sin)
    {
        // Rotates about (0, 0) and overwrites the point; callers pass the cosine and sine already
        // computed.
        double x = point.GetX() * cos - point.GetY() * sin;
        double y = point.GetY() * cos + point.GetX() * sin;
        point.SetX(x);
        point.SetY(y);
    }

    public static string BuildPathCommands(Point2D origin, Geom geom, Shape shape)
    {
        double height;
        // Coordinates are written as percentages of the shape size with y flipped, so the
        // diagram's (0, 0) becomes (0, 100). A zero side with a positive other side becomes 1 to
        // avoid dividing by zero.
        double width = ToPoints(shape.InheritXForm.Width.Value);
        height = ToPoints(shape.InheritXForm.Height.Value);
        if (width == 0 && height > 0)
        {
            width = 1;
        }
        if (height == 0 && width > 0)
        {
            height = 1;
        }
        // Hidden geometries give an empty string, which AppendGeometryCommands skips.
        if (geom.NoShow.Value == BOOL.True)
        {
            return string.Empty;
        }
        StringBuilder commands = new StringBuilder();
        // lastX and lastY hold the previous end point as a percentage, which the arc rows convert
        // back; startX and startY keep the last move point so PolylineTo can tell whether it
        // closes the figure.
        double lastX = 0;
        double lastY = 0;
        double startX = 0;
        double startY = 0;
        foreach (Coordinate coordinate in geom.CoordinateCol)
        {
            if (coordinate is MoveTo)
            {
                MoveTo moveTo = (MoveTo)coordinate;
                // Example: width 203.2 and X 1 give 101.6 × 100 / 203.2 = 50.
                double x = moveTo.X.Value * InchToUnitFactor;
                double y = moveTo.Y.Value * InchToUnitFactor;
                x = x * 100 / width;
                y = y * 100 / height;
                y = 100 - y;
                x = System.Math.Round(x * 100) / 100;
                y = System.Math.Round(y * 100) / 100;
                // origin is the caller's Point2D and is overwritten with each move and line end.
                origin.SetX(x);
                origin.SetY(y);
                lastX = x;
                lastY = y;
                startX = x;
                startY = y;
                commands.Append(string.Format("[MOV,{0},{1}];", x.ToString(), y.ToString()));
            }
            else if (coordinate is RelMoveTo)
            {
                RelMoveTo relMoveTo = (RelMoveTo)coordinate;
                // Relative rows hold fractions of the size, so multiplying by width and dividing
                // again leaves X times 100.
                double x = relMoveTo.X.Value * width;
                double y = relMoveTo.Y.Value * height;
                x = x * 100 / width;
                y = y * 100 / height;
                y = 100 - y;
                x = System.Math.Round(x * 100) / 100;
                y = System.Math.Round(y * 100) / 100;
                origin.SetX(x);
                origin.SetY(y);
                lastX = x;
                lastY = y;
                startX = x;
                startY = y;
                commands.Append(string.Format("[MOV,{0},{1}];", x.ToString(), y.ToString()));
            }
            else if (coordinate is LineTo)
            {
                LineTo lineTo = (LineTo)coordinate;
                double x = lineTo.X.Value * InchToUnitFactor;
                double y = lineTo.Y.Value * InchToUnitFactor;
                x = x * 100 / width;
                y = y * 100 / height;
                y = 100 - y;
                x = System.Math.Round(x * 100) / 100;
                y = System.Math.Round(y * 100) / 100;
                origin.SetX(x);
                origin.SetY(y);
                lastX = x;
                lastY = y;
                commands.Append(string.Format("[LNS,{0},{1}];", x.ToString(), y.ToString()));
            }
            else if (coordinate is RelLineTo)
            {
                RelLineTo relLineTo = (RelLineTo)coordinate;
                double x = relLineTo.X.Value * width;
                double y = relLineTo.Y.Value * height;
                x = x * 100 / width;
                y = y * 100 / height;
                y = 100 - y;
                x = System.Math.Round(x * 100) / 100;
                y = System.Math.Round(y * 100) / 100;
                origin.SetX(x);
                origin.SetY(y);
                lastX = x;
                lastY = y;
                commands.Append(string.Format("[LNS,{0},{1}];", x.ToString(), y.ToString()));
            }
            else if (coordinate is ArcTo)
            {
                ArcTo arcTo = (ArcTo)coordinate;
                // The previous end point is converted from percent back to output units, rounded
                // and floored, to measure the chord.
                double previousX = System.Math.Floor(System.Math.Round(lastX * width) / 100);
                double previousY = System.Math.Floor(System.Math.Round(lastY * height) / 100);
                double x = arcTo.X.Value * InchToUnitFactor;
                double y = arcTo.Y.Value * InchToUnitFactor;
                y = height - y;
                double bow = arcTo.A.Value * InchToUnitFactor;
                // A bow of 0 is a straight segment and is written as LNS.
                if (bow == 0)
                {
                    x = System.Math.Round(x * 100 / width * 100) / 100;
                    y = System.Math.Round(y * 100 / height * 100) / 100;
                    lastX = x;
                    lastY = y;
                    commands.Append(string.Format("[LNS,{0},{1}];", x.ToString(), y.ToString()));
                    continue;
                }
                double dx = System.Math.Abs(x - previousX);
                double dy = System.Math.Abs(y - previousY);
                // Circle radius from chord and bow: r = bow/2 + chord²/(8·bow). A chord of 100
                // with a bow of 50 gives 50, a semicircle. A bow of 0 is written as a line above.
                double radiusX = bow * 0.5 + (dx * dx + dy * dy) / (8.0 * bow);
                double radiusY = radiusX;
                double absoluteRadius = System.Math.Abs(radiusX);
                radiusX = radiusX * 100 / width;
                radiusY = radiusY * 100 / height;
                x = x * 100 / width;
                y = y * 100 / height;
                radiusX = System.Math.Round(radiusX * 100) / 100;
                radiusY = System.Math.Round(radiusY * 100) / 100;
                x = System.Math.Round(x * 100) / 100;
                y = System.Math.Round(y * 100) / 100;
                bow = System.Math.Round(bow * 100) / 100;
                radiusX = System.Math.Abs(radiusX);
                radiusY = System.Math.Abs(radiusY);
                // A negative bow sets the sweep flag; the arc is large when the bow exceeds the
                // radius, that is, more than half a circle. Chord 100 with bow 60 gives radius 30
                // + 10000 / 480 ≈ 50.8, so large-arc is t.
                string sweep = bow < 0 ? "t" : "f";
                string largeArc = absoluteRadius < System.Math.Abs(bow) ? "t" : "f";
                lastX = x;
                lastY = y;
                commands.Append(string.Format("[ARC,{0},{1},{2},{3},{4},{5}];", radiusX.ToString(), radiusY.ToString(), x.ToString(), y.ToString(), largeArc.ToString(), sweep.ToString()));
            }
            else if (coordinate is InfiniteLine)
            {
                // Infinite lines produce no output.
                continue;
            }
            else if (coordinate is Ellipse)
            {
                // The ellipse is given by its centre and one point on each axis; the axis lengths
                // are the distances to the centre, halved and scaled to percent to serve as radii.
                Ellipse ellipse = (Ellipse)coordinate;
                double centerX = ellipse.X.Value * InchToUnitFactor;
                double centerY = ellipse.Y.Value * InchToUnitFactor;
                centerY = height - centerY;
                double majorX = ellipse.A.Value * InchToUnitFactor;
                double majorY = ellipse.B.Value * InchToUnitFactor;
                majorY = height - majorY;
                double minorX = ellipse.C.Value * InchToUnitFactor;
                double minorY = ellipse.D.Value * InchToUnitFactor;
                minorY = height - minorY;
                double majorDx = System.Math.Abs(majorX - centerX);
                double majorDy = System.Math.Abs(majorY - centerY);
                double majorLength = System.Math.Sqrt(majorDx * majorDx + majorDy * majorDy);
                double minorDx = System.Math.Abs(minorX - centerX);
                double minorDy = System.Math.Abs(minorY - centerY);
                double minorLength = System.Math.Sqrt(minorDx * minorDx + minorDy * minorDy);
                double relativeX = centerX * 100 / width;
                double relativeY = centerY * 100 / height;
                double radiusX = majorLength * 100 / width / 2;
                double radiusY = minorLength * 100 / height / 2;
                radiusY = System.Math.Round(radiusY * 100) / 100;
                radiusX = System.Math.Round(radiusX * 100) / 100;
                double leftX = System.Math.Round((relativeX - 2 * radiusX) * 100) / 100;
                double rightX = System.Math.Round((relativeX + 2 * radiusX) * 100) / 100;
                relativeY = System.Math.Round(relativeY * 100) / 100;
                // Written as two ARE rows, the second returning to the first row's start at leftX.
                commands.Append(string.Format("[ARE,{0},{1},{2},{3},{4},{5}],[ARE,{6},{7},{8},{9},{0},{1}];", leftX.ToString(), relativeY.ToString(), radiusX.ToString(), radiusY.ToString(), rightX.ToString(), relativeY.ToString(), radiusX.ToString(), radiusY.ToString(), leftX.ToString(), relativeY.ToString()));
            }
            else if (coordinate is EllipticalArcTo)
            {
                EllipticalArcTo arcTo = (EllipticalArcTo)coordinate;
                double x = arcTo.X.Value * InchToUnitFactor;
                double y = arcTo.Y.Value * InchToUnitFactor;
                y = height - y;
                double controlX = arcTo.A.Value * InchToUnitFactor;
                double controlY = arcTo.B.Value * InchToUnitFactor;
                double angle = arcTo.C.Value;
                double ratio = arcTo.D.Value;
                x = x * 100 / width;
                y = y * 100 / height;
                double fromX = lastX * width / 100;
                double fromY = lastY * height / 100;
                double toX = x * width / 100;
                double toY = y * height / 100;
                double throughX = controlX;
                double throughY = height - controlY;
                double rotation = -angle;
                // The start, end and control points are rotated by -C, and the centre of the
                // ellipse through them is solved with D as the axis ratio; radiusY is radiusX
                // divided by that ratio, so ratio 2 with radiusX 50 gives 25. A ratio of 0 gives
                // infinity or NaN.
                double x1 = System.Math.Sqrt(fromX * fromX + fromY * fromY) * System.Math.Cos(System.Math.Atan2(fromY, fromX) - rotation);
                double y1 = System.Math.Sqrt(fromX * fromX + fromY * fromY) * System.Math.Sin(System.Math.Atan2(fromY, fromX) - rotation);
                double x2 = System.Math.Sqrt(toX * toX + toY * toY) * System.Math.Cos(System.Math.Atan2(toY, toX) - rotation);
                double y2 = System.Math.Sqrt(toX * toX + toY * toY) * System.Math.Sin(System.Math.Atan2(toY, toX) - rotation);
                double x3 = System.Math.Sqrt(throughX * throughX + throughY * throughY) * System.Math.Cos(System.Math.Atan2(throughY, throughX) - rotation);
                double y3 = System.Math.Sqrt(throughX * throughX + throughY * throughY) * System.Math.Sin(System.Math.Atan2(throughY, throughX) - rotation);
                double centerX = ((x1 - x2) * (x1 + x2) * (y2 - y3) - (x2 - x3) * (x2 + x3) * (y1 - y2) + ratio * ratio * (y1 - y2) * (y2 - y3) * (y1 - y3)) / (2 * ((x1 - x2) * (y2 - y3) - (x2 - x3) * (y1 - y2)));
                double centerY = ((x1 - x2) * (x2 - x3) * (x1 - x3) / (ratio * ratio) + (x2 - x3) * (y1 - y2) * (y1 + y2) - (x1 - x2) * (y2 - y3) * (y2 + y3)) / (2 * ((x2 - x3) * (y1 - y2) - (x1 - x2) * (y2 - y3)));
                double deltaX = x1 - centerX;
                double deltaY = y1 - centerY;
                double radiusX = System.Math.Sqrt(deltaX * deltaX + deltaY * deltaY * ratio * ratio);
                double radiusY = radiusX / ratio;
                double rotationDegrees = ToDegrees(rotation);
                radiusX = radiusX * 100 / width;
                radiusY = radiusY * 100 / height;
                x = System.Math.Round(x * 100) / 100;
                y = System.Math.Round(y * 100) / 100;
                radiusX = System.Math.Round(radiusX * 100) / 100;
                radiusY = System.Math.Round(radiusY * 100) / 100;
                rotationDegrees = System.Math.Round(rotationDegrees * 100) / 100;
                // The sign of the cross product of end-minus-start and control-minus-start picks
                // the sweep: positive gives f.
                double cross = (toX - fromX) * (throughY - fromY) - (toY - fromY) * (throughX - fromX);
                string sweep = cross > 0 ? "f" : "t";
                // IsLargeArc decides from the angles of the three rotated points around the
                // computed centre.
                string largeArc = IsLargeArc(centerX, centerY, x1, y1, x2, y2, x3, y3) ? "t" : "f";
                lastX = x;
                lastY = y;
                commands.Append(string.Format("[EAR,{0},{1},{2},{3},{4},{5},{6}];", radiusX.ToString(), radiusY.ToString(), x.ToString(), y.ToString(), rotationDegrees.ToString(), largeArc.ToString(), sweep.ToString()));
            }
            else if (coordinate is SplineStart || coordinate is SplineKnot)
            {
                // Spline rows produce no output.
                continue;
            }
            else if (coordinate is PolylineTo)
            {
                PolylineTo polylineTo = (PolylineTo)coordinate;
                double endX = polylineTo.X.Value * InchToUnitFactor;
                double endY = polylineTo.Y.Value * InchToUnitFactor;
                endX = endX * 100 / width;
                endY = endY * 100 / height;
                endY = 100 - endY;
                endX = System.Math.Round(endX * 100) / 100;
                endY = System.Math.Round(endY * 100) / 100;
                // The A cell's formula is stripped of function names, parentheses and one more
                // pattern, then split on commas; the first two values are flags and the rest are
                // x, y pairs, so the count after the flags must be even.
                string pointsText = Regex.Replace(polylineTo.A.Value, "IF|THEN|ELSE|LOG|MAX|MIN", string.Empty).ToLower();
                pointsText = Regex.Replace(pointsText, "\\(|,\\)", string.Empty);
                pointsText = Regex.Replace(pointsText, StringTable.GetString2(-231448689), string.Empty);
                // The all-zero formula ends the whole coordinate loop, so later rows of this
                // geometry are not written.
                if (pointsText.Equals("0 0 0 0 0"))
                {
                    break;
                }
                List<string> values = new List<string>(pointsText.Split(','));
                double relativeXFlag = double.Parse(values[0], CultureInfo.InvariantCulture);
                double relativeYFlag = double.Parse(values[1], CultureInfo.InvariantCulture);
                values.RemoveAt(0);
                values.RemoveAt(0);
                while (values.Count > 0)
                {
                    double pointX;
                    // Plain numbers are parsed with the invariant culture; anything else is
                    // evaluated as a formula on the shape.
                    if (DataConversionHelper.IsNumericString(values[0]))
                    {
                        pointX = double.Parse(values[0], CultureInfo.InvariantCulture) * InchToUnitFactor;
                    }
                    else
                    {
                        pointX = shape.EvaluateFormula(values[0]) * InchToUnitFactor;
                    }
                    double pointY;
                    if (DataConversionHelper.IsNumericString(values[1]))
                    {
                        pointY = double.Parse(values[1], CultureInfo.InvariantCulture) * InchToUnitFactor;
                    }
                    else
                    {
                        pointY = shape.EvaluateFormula(values[1]) * InchToUnitFactor;
                    }
                    values.RemoveAt(0);
                    values.RemoveAt(0);
                    // A flag of 1 means the point is a fraction of the shape size and is scaled to
                    // percent. Otherwise the value is a length and is divided by the shape size.
                    if (relativeXFlag == 1)
                    {
                        pointX = pointX / InchToUnitFactor * 100;
                    }
                    else
                    {
                        pointX = pointX * 100 / width;
                    }
                    if (relativeYFlag == 1)
                    {
                        pointY = pointY / InchToUnitFactor * 100;
                    }
                    else
                    {
                        pointY = pointY * 100 / height;
                    }
                    pointY = 100 - pointY;
                    pointX = System.Math.Round(pointX * 100) / 100;
                    pointY = System.Math.Round(pointY * 100) / 100;
                    lastX = pointX;
                    lastY = pointY;
                    commands.Append(string.Format("[LNS,{0},{1}];", pointX.ToString(), pointY.ToString()));
                }
                // The row's own end point follows the polyline points.
                commands.Append(string.Format("[LNS,{0},{1}];", endX.ToString(), endY.ToString()));
                // Ending on the last move point closes the figure: MoveTo (0, 0) and an end of (0,
                // 0) both become (0, 100), so [CLO] is added.
                if (startX == endX && startY == endY)
                {
                    commands.Append("[CLO];");
                }
            }
            else if (coordinate is NURBSTo)
            {
                NURBSTo nurbsTo = (NURBSTo)coordinate;
                double endX = nurbsTo.X.Value * InchToUnitFactor;
                double endY = nurbsTo.Y.Value * InchToUnitFactor;
                string formula = nurbsTo.E.Value.Replace("<formula>", String.Empty).Replace("</formula>", string.Empty);
                // NurbsHelper reads the formula against the shape size; fewer than two control
                // points writes nothing for this row.
                NurbsHelper helper = new NurbsHelper(nurbsTo, formula, width, height);
                if (helper.PointCount() >= 2)
                {
                    double control1X = helper.GetX(0);
                    double control1Y = helper.GetY(0);
                    double control2X = helper.GetX(1);
                    double control2Y = helper.GetY(1);
                    endY = endY * 100 / height;
                    endX = endX * 100 / width;
                    endY = 100 - endY;
                    endX = System.Math.Round(endX * 100) / 100;
                    endY = System.Math.Round(endY * 100) / 100;
                    control1X = System.Math.Round(control1X * 100) / 100;
                    control1Y = System.Math.Round(control1Y * 100) / 100;
                    control2X = System.Math.Round(control2X * 100) / 100;
                    control2Y = System.Math.Round(control2Y * 100) / 100;
                    lastX = endX;
                    lastY = endY;
                    // Degree 3 with a knot: control points are taken three at a time, each group
                    // giving one BEZ row, and the last group ends at the row's end point. With
                    // five points, groups start at 0 and 3, and the second ends at the row's end
                    // because 3 is not below 5 - 2.
                    if (helper.Degree() == 3 && helper.HasKnot(nurbsTo.A.Value))
                    {
                        List<Point2D> firstControls = new List<Point2D>();
                        List<Point2D> secondControls = new List<Point2D>();
                        List<Point2D> endPoints = new List<Point2D>();
                        int count = helper.PointCount();
                        for (int index = 0; index < count - 1; index += 3)
                        {
                            firstControls.Add(new Point2D(helper.GetX(index), helper.GetY(index)));
                            secondControls.Add(new Point2D(helper.GetX(index + 1), helper.GetY(index + 1)));
                            if (index < count - 2)
                            {
                                endPoints.Add(new Point2D(helper.GetX(index + 2), helper.GetY(index + 2)));
                            }
                            else
                            {
                                endPoints.Add(new Point2D(endX, endY));
                            }
                        }
                        for (int segment = 0; segment < firstControls.Count; segment++)
                        {
                            commands.Append(string.Format("[BEZ,{0},{1},{2},{3},{4},{5}];", firstControls[segment].GetX().ToString(), firstControls[segment].GetY().ToString(), secondControls[segment].GetX().ToString(), secondControls[segment].GetY().ToString(), endPoints[segment].GetX().ToString(), endPoints[segment].GetY().ToString()));
                        }
                    }
                    else
                    {
                        // Otherwise one BEZ row uses the first two control points and the row's
                        // end point.
                        commands.Append(string.Format("[BEZ,{0},{1},{2},{3},{4},{5}];", control1X.ToString(), control1Y.ToString(), control2X.ToString(), control2Y.ToString(), endX.ToString(), endY.ToString()));
                    }
                }
            }
            else if (coordinate is RelCubBezTo)
            {
                RelCubBezTo bezier = (RelCubBezTo)coordinate;
                // Relative Bezier values are fractions, scaled straight to percent without the
                // shape size.
                double x = bezier.X.Value * 100;
                double y = 100 - bezier.Y.Value * 100;
                double control1X = bezier.A.Value * 100;
                double control1Y = 100 - bezier.B.Value * 100;
                double control2X = bezier.C.Value * 100;
                double control2Y = 100 - bezier.D.Value * 100;
                x = System.Math.Round(x * 100) / 100;
                y = System.Math.Round(y * 100) / 100;
                control1X = System.Math.Round(control1X * 100) / 100;
                control1Y = System.Math.Round(control1Y * 100) / 100;
                control2X = System.Math.Round(control2X * 100) / 100;
                control2Y = System.Math.Round(control2Y * 100) / 100;
                lastX = x;
                lastY = y;
                commands.Append(string.Format("[BEZ,{0},{1},{2},{3},{4},{5}];", control1X.ToString(), control1Y.ToString(), control2X.ToString(), control2Y.ToString(), x.ToString(), y.ToString()));
            }
        }
        return commands.ToString();
    }
    private static bool IsLargeArc(double centerX, double centerY, double startX, double startY, double endX, double endY, double throughX, double throughY)
    {
        // Points are shifted so the centre is the origin; the centre's atan2 terms then become
        // atan2(0, 0), which is 0.
        startX -= centerX;
        startY -= centerY;
        endX -= centerX;
        endY -= centerY;
        throughX -= centerX;
        throughY -= centerY;
        centerX = 0;
        centerY = 0;
        double startAngle = ToDegrees(System.Math.Atan2(startY, startX) - System.Math.Atan2(centerY, centerX));
        double endAngle = ToDegrees(System.Math.Atan2(endY, endX) - System.Math.Atan2(centerY, centerX));
        double throughAngle = ToDegrees(System.Math.Atan2(throughY, throughX) - System.Math.Atan2(centerY, centerX));
        // Start and end angles are measured from the control point's angle and brought into
        // roughly -180 to 180 degrees.
        startAngle = (startAngle - throughAngle) % 360;
        endAngle = (endAngle - throughAngle) % 360;
        if (startAngle > 180)
        {
            startAngle -= 360;
        }
        else if (startAngle < -180)
        {
            startAngle += 360;
        }
        if (endAngle > 180)
        {
            endAngle -= 360;
        }
        else if (endAngle < -180)
        {
            endAngle += 360;
        }
        // Large when start and end lie on opposite sides of the control point and are more than
        // 180 degrees apart: 170 and -170 differ by 340, so the result is true.
        if ((startAngle > 0 && endAngle < 0) || (startAngle < 0 && endAngle > 0))
        {
            if (System.Math.Abs(startAngle - endAngle) > 180)
            {
                return true;
            }
        }
        return false;
    }
    public static bool MatchesBool(BOOL value, bool expected)
    {
        // True only for an exact match: BOOL.True with true, or BOOL.False with false. Any other
        // BOOL value matches neither, so BuildGeometryPath takes such a geometry in both passes.
        bool result = false;
        if (value == BOOL.True && expected != false)
        {
            result = true;
        }
        else if (value == BOOL.False && !expected)
        {
            result = true;
        }
        return result;
    }
    private static double ToDegrees(double radians)
    {
        // Radians times 180 / π.
        return radians * 57.29577951308232;
    }
    private static void AppendFillStroke(StringBuilder builder, int style)
    {
        // Each group ends with a clear marker followed by fill and stroke flags: style 1 fills and
        // strokes, 2 fills only, 3 strokes only, and 0 gets only the marker.
        builder.Append(",[CLR,/;");
        if (style == 1)
        {
            builder.Append(",[FCL,t];[STR,t];");
        }
        else if (style == 2)
        {
            builder.Append(",[FCL,t];[STR,f];");
        }
        else if (style == 3)
        {
            builder.Append(",[FCL,f];[STR,t];");
        }
    }
    private static int GetGeomStyle(Geom geom)
    {
        // Unset NoLine and NoFill count as drawn. Both drawn gives 1, fill only 2, line only 3,
        // neither 0; NoLine True with NoFill unset gives 2.
        if (geom.NoLine.IsDefault || geom.NoLine.Value == BOOL.False)
        {
            if (geom.NoFill.IsDefault || geom.NoFill.Value == BOOL.False)
            {
                return 1;
            }
        }
        if (geom.NoFill.IsDefault || geom.NoFill.Value == BOOL.False)
        {
            return 2;
        }
        if (geom.NoLine.IsDefault || geom.NoLine.Value == BOOL.False)
        {
            return 3;
        }
        return 0;
    }
    public static double ToOpacityPercent(double transparency)
    {
        // Transparency 0.3 gives 70; results are clamped to 0 to 100, so 1.5 gives 0.
        double opacity = 100 - transparency * 100;
        opacity = System.Math.Max(opacity, 0);
        opacity = System.Math.Min(opacity, 100);
        return opacity;
    }
    public static string GetFillPatternName(Shape shape)
    {
        string name = null;
        Fill fill = shape.InheritFill;
        // Only patterns 25, 27, 28 and 30 have a name; others give null, and BuildShapeAttributes
        // then writes no pattern entry.
        if (fill.FillPattern.Value == 25)
        {
            name = "horizontal";
        }
        else if (fill.FillPattern.Value == 27)
        {
            name = "vertical";
        }
        else if (fill.FillPattern.Value == 28)
        {
            name = "diagonal";
        }
        else if (fill.FillPattern.Value == 30)
        {
            name = "centered";
        }
        return name;
    }
    public static string GetFillColor(Shape shape)
    {
        string color = null;
        Fill fill = shape.InheritFill;
        // An enabled gradient uses its last stop's colour, or null with no stops; otherwise
        // patterns 25 and up use FillBkgnd, and anything else gives null.
        if (fill.GradientFill != null && fill.GradientFill.GradientEnabled.Value == BOOL.True)
        {
            if (fill.GradientFill.GradientStops.Count > 0)
            {
                int lastIndex = fill.GradientFill.GradientStops.Count - 1;
                GradientStop stop = fill.GradientFill.GradientStops[lastIndex];
                color = stop.Color.Value;
            }
        }
        else if (fill.FillPattern.Value >= 25)
        {
            color = fill.FillBkgnd.Value;
        }
        return color;
    }
    public static double GetRotationDegrees(Shape shape)
    {
        XForm xForm = shape.InheritXForm;
        double angle = 0;
        if (!xForm.Angle.IsDefault)
        {
            angle = xForm.Angle.Value;
        }
        // Radians to degrees modulo 360, then subtracted from 360: 0 gives 360, π/2 gives 270 and
        // -π/2 gives 450. Callers reduce the result with % 360.
        angle = angle * 180 / System.Math.PI;
        angle %= 360;
        return 360 - angle;
    }
    public static string JoinAttributes(Dictionary<string, string> attributes, string separator)
    {
        StringBuilder builder = new StringBuilder();
        string key, value;
        foreach (KeyValuePair<string, string> entry in attributes)
        {
            key = entry.Key;
            value = entry.Value;
            // For a background whose value is a data-image or file URL, the key and separator are
            // left out and only the value is written; every other entry becomes key, separator,
            // value and a semicolon, so a = 1 with ":" gives a:1;.
            if (!key.Equals("background") || (!value.StartsWith("url(data:image/", StringComparison.OrdinalIgnoreCase) && !value.StartsWith("url(file://", StringComparison.OrdinalIgnoreCase)))
            {
                try
                {
                    builder.Append(key);
                    builder.Append(separator);
                }
                catch (Exception)
                {
                }
            }
            builder.Append(value);
            builder.Append(';');
        }
        return builder.ToString();
    }
    /**
     * 将Map 中的内容转换为style 属性插入标签
     */
    private static string InsertStyleAttribute(string tag, Dictionary<string, string> styles)
    {
        // The style attribute goes just before the first >, so <div> becomes <div style="...">; a
        // tag without > comes back unchanged.
        if (tag.IndexOf('>') != -1)
        {
            int index = tag.IndexOf('>');
            string tail = tag.Substring(index);
            string head = tag.Substring(0, index);
            string style = " style=\"" + JoinAttributes(styles, ":") + "\"";
            return head + style + tail;
        }
        return tag;
    }

    /**
     * 构造段落输出
     */
    [ConditionalWrite(true)]
    public static string BuildParagraphStyle(string tag, Para para, Shape shape)
    {
        string result = string.Empty;
        Dictionary<string, string> styles;
        Dictionary<string, string> values = new Dictionary<string, string>();
        // Lengths are in output units through GetLengthOrDefault; space-before and space-after
        // carry a pt suffix while the indents are bare numbers. para must not be null.
        values.Add("align", GetHorzAlignStyle(para.HorzAlign));
        values.Add("indent", GetLengthOrDefault(para.IndLeft, 0).ToString());
        values.Add("right-indent", GetLengthOrDefault(para.IndRight, 0).ToString());
        values.Add("space-before", GetLengthOrDefault(para.SpBefore, 0) + "pt");
        values.Add("space-after", GetLengthOrDefault(para.SpAfter, 0) + "pt");
        values.Add("first-line-indent", GetLengthOrDefault(para.IndFirst, 0).ToString());
        values.Add("talign", GetVerticalAlignStyle(shape));
        values.Add("direction", GetParaDirection(para));
        styles = values;
        result += InsertStyleAttribute(tag, styles);
        return result;
    }

    public static string GetBulletMarkup(Para para)
    {
        string markup = null;
        if (para != null)
        {
            // An unset bullet or the default enum value gives null, meaning no list; Style4 gives
            // square bullets and every other style circles.
            BulletValue bullet = para.Bullet.Value;
            if (!para.Bullet.IsDefault && bullet != default(BulletValue))
            {
                markup = "<ul style=\"list-style-type:" + (bullet == BulletValue.Style4 ? "square" : "circle") + ";\">";
            }
        }
        return markup;
    }
    public static string GetParaDirection(Para para)
    {
        string direction = "left";
        // An explicit BOOL.True in Flags gives right; any other value gives left.
        if (para.Flags.Value == BOOL.True)
        {
            direction = "right";
        }
        return direction;
    }

    public static string GetVerticalAlignStyle(Shape shape)
    {
        string align = "top";
        TextBlock textBlock = shape.InheritTextBlock;
        // An unset cell stays top; a set cell maps the default enum value to middle and Bottom to
        // bottom.
        if (!textBlock.VerticalAlign.IsDefault)
        {
            VerticalAlignValue verticalAlign = textBlock.VerticalAlign.Value;
            if (verticalAlign == default(VerticalAlignValue))
            {
                align = "middle";
            }
            else if (verticalAlign == VerticalAlignValue.Bottom)
            {
                align = "bottom";
            }
        }
        return align;
    }

    /*
     * 将Visio 坐标转换为最终坐标值
     */
    public static double ToPoints(double value)
    {
        // With the initial field values, 1 diagram unit gives 101.6.
        return value * InchToUnitFactor;
    }

    /**
     * 将double 类型数值返回， 如果是默认值返回其第二个参数的值
     * @param value
     * @param defaultValue
     */
    public static double GetLengthOrDefault(DoubleValue value, double defaultValue)
    {
        // Unset or Double.MinValue values return defaultValue unscaled, so callers pass defaults
        // already in output units; a set 0.5 gives 50.8.
        if (value.IsDefault || value.Value == Double.MinValue)
        {
            return defaultValue;
        }
        return value.Value * InchToUnitFactor;
    }

    public static double GetLengthInPoints(DoubleValue value, double defaultValue)
    {
        double result = 0;
        // An unset value gives defaultValue; a set value is scaled only when its unit is PT and
        // then rounded to two decimals, so an angle is kept as stored.
        if (value.IsDefault)
        {
            result = defaultValue;
        }
        else
        {
            result = value.Value;
            if (value.UnitFormula.Unit == MeasureConst.PT)
            {
                result *= InchToUnitFactor;
            }
            result = System.Math.Round(result * 100) / 100;
        }
        return result;
    }
    public static string GetHorzAlignStyle(HorzAlign horzAlign)
    {
        // Unlike GetParagraphAlign, justify is kept; an unset cell gives center.
        string align = "center";
        if (!horzAlign.IsDefault)
        {
            HorzAlignValue value = horzAlign.Value;
            switch (value)
            {
                case HorzAlignValue.LeftAlign:
                    align = "left";
                    break;
                case HorzAlignValue.RightAlign:
                    align = "right";
                    break;
                case HorzAlignValue.Justify:
                case HorzAlignValue.ForceJustify:
                    align = "justify";
                    break;
                default:
                    align = "center";
                    break;
            }
        }
        return align;
    }
    /// <summary>
    /// 首先获取线的起点, 这里注意Visio 中坐标起点是以图片的左下角为(0,0), 而Html 文档中是以左上角为(0,0)，由此将y做调整
    /// </summary>
    public static Point2D GetBeginPoint(Shape shape, double pageHeight)
    {
        XForm1D xForm1D = shape.XForm1D;
        // The point is scaled, y flipped against pageHeight, rounded to two decimals and floored:
        // pageHeight 1117.6 and BeginY 1 give 1016.
        double x = System.Math.Floor(System.Math.Round(ToPoints(xForm1D.BeginX.Value) * 100) / 100);
        double y = System.Math.Floor(System.Math.Round((pageHeight - ToPoints(xForm1D.BeginY.Value)) * 100) / 100);
        return new Point2D(x, y);
    }
    public static Point2D GetEndPoint(Shape shape, double pageHeight)
    {
        XForm1D xForm1D = shape.XForm1D;
        // Same conversion as GetBeginPoint, applied to the end cells.
        double x = System.Math.Floor(System.Math.Round(ToPoints(xForm1D.EndX.Value) * 100) / 100);
        double y = System.Math.Floor(System.Math.Round((pageHeight - ToPoints(xForm1D.EndY.Value)) * 100) / 100);
        return new Point2D(x, y);
    }

    /*
     * 取得 <code>Page</code> 中的<code>connects</code>中的相连对象
     */
    public static Dictionary<long, List<Connect>> GroupConnectsByFrom(Page page)
    {
        // Connects are grouped by FromSheet in page order; a sheet with no outgoing connects has
        // no key.
        Dictionary<long, List<Connect>> groups = new Dictionary<long, List<Connect>>();
        long fromSheet;
        foreach (Connect connect in page.Connects)
        {
            fromSheet = connect.FromSheet;
            if (!groups.ContainsKey(fromSheet))
            {
                groups[fromSheet] = new List<Connect>();
            }
            groups[fromSheet].Add(connect);
        }
        return groups;
    }

    /*
     * 取得Page 的页面缩放比
     */
    public static double GetPageScale(Page page)
    {
        double scale = 1;
        // Double.MinValue marks an unset scale and gives 1.
        if (page.PageSheet.PageProps.PageScale.Value != Double.MinValue)
        {
            scale = page.PageSheet.PageProps.PageScale.Value;
        }
        return scale;
    }

    /*
     * 取得页面的图画的缩放比
     */
    public static double GetDrawingScale(Page page)
    {
        double scale = 1;
        // Double.MinValue marks an unset scale and gives 1.
        if (page.PageSheet.PageProps.DrawingScale.Value != Double.MinValue)
        {
            scale = page.PageSheet.PageProps.DrawingScale.Value;
        }
        return scale;
    }
    public static string RenderNodeXml(TreeNode2 node, string instanceName)
    {
        string result = string.Empty;
        // Attribute nodes are written as unformatted XML, container nodes use SerializeToString,
        // and any other node gives an empty string. Every literal instanceName in the result is
        // then replaced by the given name.
        if (node is AttributeNode)
        {
            StringBuilder builder = new StringBuilder();
            XmlStreamWriter writer = new XmlStreamWriter(builder);
            writer.SetFormatting(XmlFormatting.None);
            node.WriteContent(writer);
            writer.Flush();
            result = builder.ToString();
        }
        else if (node is ContainerNode)
        {
            result = node.SerializeToString();
        }
        result = result.Replace("instanceName", instanceName);
        return result;
    }
    /*
     * 获取 <code>box</code> 的上下左右的点
     */
    public static BoundingBox RotateBox(BoundingBox box, double angle, Point2D center)
    {
        // A null box or a zero angle gives null, not the box, so callers must treat null as no
        // rotation.
        if (box == null || angle == 0)
        {
            return null;
        }
        Point2D topRight, bottomRight;
        double cos, sin;
        Point2D topLeft, bottomLeft;
        BoundingBox result;
        double radians = System.Math.PI * angle / 180;
        cos = System.Math.Cos(radians);
        sin = System.Math.Sin(radians);
        // Without a centre the box turns about its own middle.
        if (center == null)
        {
            center = new Point2D(box.GetX() + box.Width() / 2, box.GetY() + box.Height() / 2);
        }
        topLeft = new Point2D(box.GetX(), box.GetY());
        topRight = new Point2D(box.GetX() + box.Width(), box.GetY());
        bottomRight = new Point2D(topRight.GetX(), box.GetY() + box.Height());
        bottomLeft = new Point2D(box.GetX(), bottomRight.GetY());
        topLeft = RotatePoint(topLeft, cos, sin, center);
        topRight = RotatePoint(topRight, cos, sin, center);
        bottomRight = RotatePoint(bottomRight, cos, sin, center);
        bottomLeft = RotatePoint(bottomLeft, cos, sin, center);
        // The four rotated corners are combined with UnionWith into one axis-aligned box. A 100 by
        // 50 box at (0, 0) turned 90 degrees about its middle gives corners spanning x 25 to 75
        // and y -25 to 75.
        result = new BoundingBox(topLeft.GetX(), topLeft.GetY(), 0, 0);
        result.UnionWith(new BoundingBox(topRight.GetX(), topRight.GetY(), 0, 0));
        result.UnionWith(new BoundingBox(bottomRight.GetX(), bottomRight.GetY(), 0, 0));
        result.UnionWith(new BoundingBox(bottomLeft.GetX(), bottomLeft.GetY(), 0, 0));
        return result;
    }
    public static Point2D RotatePoint(Point2D point, double cos, double sin, Point2D center)
    {
        if (center == null)
        {
            // A null centre is replaced by a new default Point2D.
            center = new Point2D();
        }
        double dx = point.GetX() - center.GetX();
        double dy = point.GetY() - center.GetY();
        // Same rotation as RotateFrame, applied to the offset from the centre; a new point is
        // returned and the input is only read.
        double rotatedX = dx * cos - dy * sin;
        double rotatedY = dy * cos + dx * sin;
        return new Point2D(rotatedX + center.GetX(), rotatedY + center.GetY());
    }
    public static string SetStyleProperty(string style, string name, string value)
    {
        string[] parts;
        int position;
        // A null or empty value removes the property, any other value sets it; properties are
        // name:value pairs separated by semicolons.
        bool hasValue = !String.IsNullOrEmpty(value);
        if (String.IsNullOrEmpty(style))
        {
            if (hasValue)
            {
                // An empty style with a value becomes name:value;.
                style = name + ":" + value + ";";
            }
        }
        else
        {
            // The property is first only if the style begins with the name followed by a colon, so
            // b does not match bb:.
            if (style.Substring(0, System.Math.Min(name.Length + 1, style.Length)) == name + ":")
            {
                int end = style.IndexOf(';');
                if (hasValue)
                {
                    // Replacing the first property keeps everything from the first semicolon on:
                    // b:2;c:1 with b set to 5 gives b:5;c:1.
                    style = end < 0 ? name + ":" + value + ";" : name + ":" + value + style.Substring(end);
                }
                else
                {
                    // Removing the first property drops it and its semicolon; with nothing after
                    // it the style becomes empty.
                    style = end < 0 || end == style.Length - 1 ? string.Empty : style.Substring(end + 1);
                }
            }
            else
            {
                // Later properties are found by a semicolon before the name, so a longer name
                // ending in the same letters does not match.
                position = style.IndexOf(";" + name + ":");
                if (position < 0)
                {
                    if (hasValue)
                    {
                        // Appending adds a semicolon only if the style does not already end with
                        // one.
                        string separator = style[style.Length - 1] == ';' ? string.Empty : ";";
                        parts = new string[6]
                        {
                            style,
                            separator,
                            name,
                            ":",
                            value,
                            ";"
                        };
                        style = String.Concat(parts);
                    }
                }
                else
                {
                    // Replacing a later property: a:1;b:2; with b set to 3 finds ;b: at 3 and the
                    // next semicolon at 7, giving a:1;b:3;.
                    int next = style.IndexOf(';', position + 1);
                    if (hasValue)
                    {
                        string updated;
                        if (next >= 0)
                        {
                            string[] pieces = new string[5]
                            {
                                style.Substring(0, position + 1),
                                name,
                                ":",
                                value,
                                style.Substring(next)
                            };
                            updated = String.Concat(pieces);
                        }
                        else
                        {
                            string[] pieces = new string[5]
                            {
                                style.Substring(0, position + 1),
                                name,
                                ":",
                                value,
                                ";"
                            };
                            updated = String.Concat(pieces);
                        }
                        style = updated;
                    }
                    else
                    {
                        // Removing a later property cuts from its semicolon to the next one:
                        // a:1;b:2; without b gives a:1;.
                        style = next < 0 ? style.Substring(0, position) : style.Substring(0, position) + style.Substring(next);
                    }
                }
            }
        }
        return style;
    }
}
