/*
 * Turns border description text into border settings on an Aspose.Cells Style.
 * ApplyBorderShorthand splits a space-separated value into line-style, width and colour tokens
 * through SplitBorderTokens, maps style and width to a CellBorderType with ParseLineStyle, chooses
 * the side with GetBorderType and writes colour and line style into style.Borders. ApplyBorder
 * takes the pieces already separated and applies them to a given list of sides or to the four
 * outer sides. Every recognised name is an exact comparison against a StringTable entry, so case
 * matters wherever the text has not been lowercased first.
 */
using System;
using System.Drawing;
using Aspose.Cells;

internal sealed class BorderParser
{
    /// <summary>
    /// Maps a style name and width text to a CellBorderType. Names must match exactly, so callers
    /// pass lowercase text as SplitBorderTokens produces; null or any unrecognised name gives None.
    /// Four of the branches let the width pick the weight, parsed by
    /// CssValueFormatter.ParseLengthValue with 1.0 and 1 as its other arguments.
    /// </summary>
    public static CellBorderType ParseLineStyle(string width, string styleName)
    {
        if (styleName == null)
        {
            return CellBorderType.None;
        }
        if (styleName == StringTable.xjd(-301364864))
        {
            double num = CssValueFormatter.ParseLengthValue(1.0, width, 1);
            // Width thresholds: below 1.0 gives Thin, below 1.5 Medium, otherwise Thick; a parsed
            // 1.2 fails the first test and passes the second, giving Medium.
            if (num < 1.0)
            {
                return CellBorderType.Thin;
            }
            if (num < 1.5)
            {
                return CellBorderType.Medium;
            }
            return CellBorderType.Thick;
        }
        if (styleName == StringTable.xjd(-301360926))
        {
            // A width of 2.0 or more switches to the medium variant; the two dash-dot branches
            // below use the same rule.
            if (CssValueFormatter.ParseLengthValue(1.0, width, 1) < 2.0)
            {
                return CellBorderType.Dashed;
            }
            return CellBorderType.MediumDashed;
        }
        if (styleName == StringTable.xjd(-301360905))
        {
            return CellBorderType.Dotted;
        }
        if (styleName == StringTable.xjd(-301365089))
        {
            return CellBorderType.Double;
        }
        if (styleName == StringTable.xjd(-301254257))
        {
            return CellBorderType.Hair;
        }
        if (styleName == StringTable.xjd(-301254152))
        {
            if (CssValueFormatter.ParseLengthValue(1.0, width, 1) < 2.0)
            {
                return CellBorderType.DashDot;
            }
            return CellBorderType.MediumDashDot;
        }
        if (styleName == StringTable.xjd(-301254167))
        {
            if (CssValueFormatter.ParseLengthValue(1.0, width, 1) < 2.0)
            {
                return CellBorderType.DashDotDot;
            }
            return CellBorderType.MediumDashDotDot;
        }
        if (styleName == StringTable.xjd(-301254178))
        {
            return CellBorderType.SlantedDashDot;
        }
        return CellBorderType.None;
    }

    internal static double GetWidthFactor(string value)
    {
        // Two names, compared after lowercasing, double the factor and anything else gives 1.0;
        // value must not be null because ToLower is called on it.
        string text = value.ToLower();
        if (text == StringTable.xjd(-301361020) || text == StringTable.xjd(-301254201))
        {
            return 2.0;
        }
        return 1.0;
    }

    /// <summary>
    /// Exact comparison: six names give top, right, bottom, left, diagonal-up and diagonal-down,
    /// and any other string, null included, falls through to Vertical.
    /// </summary>
    private static BorderType GetBorderType(string side)
    {
        if (!(side == StringTable.xjd(-301254346)))
        {
            if (side == StringTable.xjd(-301254363))
            {
                return BorderType.RightBorder;
            }
            if (side == StringTable.xjd(-301254390))
            {
                return BorderType.BottomBorder;
            }
            if (side == StringTable.xjd(-301254274))
            {
                return BorderType.LeftBorder;
            }
            if (side == StringTable.xjd(-301254292))
            {
                return BorderType.DiagonalUp;
            }
            if (side == StringTable.xjd(-301254314))
            {
                return BorderType.DiagonalDown;
            }
            return BorderType.Vertical;
        }
        return BorderType.TopBorder;
    }

    private static bool IsLineStyleName(string token)
    {
        if (token == null)
        {
            return false;
        }
        // Twelve names are accepted; four of them are later folded into the first by
        // SplitBorderTokens, so every accepted name reaches a non-None branch of ParseLineStyle.
        return token == StringTable.xjd(-301364864)
            || token == StringTable.xjd(-301252930)
            || token == StringTable.xjd(-301252950)
            || token == StringTable.xjd(-301360926)
            || token == StringTable.xjd(-301360905)
            || token == StringTable.xjd(-301365089)
            || token == StringTable.xjd(-301252954)
            || token == StringTable.xjd(-301252975)
            || token == StringTable.xjd(-301254257)
            || token == StringTable.xjd(-301254152)
            || token == StringTable.xjd(-301254167)
            || token == StringTable.xjd(-301254178);
    }

    private static bool IsWidthValue(string token)
    {
        // A token counts as a width purely by ending with one of three suffixes; it is only asked
        // after IsLineStyleName has rejected the token.
        if (!token.EndsWith(StringTable.xjd(-301252980)) && !token.EndsWith(StringTable.xjd(-301412079)))
        {
            return token.EndsWith(StringTable.xjd(-301452304));
        }
        return true;
    }

    /// <summary>
    /// Each non-empty token is trimmed and lowercased, then tested as a style name, then as a
    /// width, and anything else becomes the colour. A later token of the same kind overwrites an
    /// earlier one, empty tokens from repeated spaces are skipped, and an output stays null when no
    /// token of its kind appears.
    /// </summary>
    private static void SplitBorderTokens(string[] tokens, out string lineStyle, out string width, out string color)
    {
        lineStyle = null;
        width = null;
        color = null;
        int num = tokens.Length;
        for (int j = 0; j < num; j++)
        {
            string text = tokens[j].Trim().ToLower();
            if (text.Length == 0)
            {
                continue;
            }
            if (IsLineStyleName(text))
            {
                lineStyle = text;
            }
            else if (IsWidthValue(text))
            {
                width = text;
            }
            else
            {
                color = text;
            }
        }
        // Folds four alternative style names into the first name, which ParseLineStyle then
        // resolves by width.
        if (lineStyle == StringTable.xjd(-301252930) || lineStyle == StringTable.xjd(-301252954) || lineStyle == StringTable.xjd(-301252975) || lineStyle == StringTable.xjd(-301252950))
        {
            lineStyle = StringTable.xjd(-301364864);
        }
        // Two specific width tokens are replaced by other fixed strings before ParseLineStyle
        // parses them.
        if (width == StringTable.xjd(-301361009))
        {
            width = StringTable.xjd(-301252869);
        }
        else if (width == StringTable.xjd(-301360931))
        {
            width = StringTable.xjd(-301252879);
        }
    }

    /// <summary>
    /// Nothing changes when lineStyle is null or empty. A null borderTypes means the four outer
    /// sides, leaving diagonals alone; otherwise each listed side is set. Colour is written only
    /// when colorText parses to a non-empty Color, so an existing colour survives a style-only
    /// call, and an unrecognised lineStyle sets the sides to None.
    /// </summary>
    public static void ApplyBorder(Style style, BorderType[] borderTypes, string width, string lineStyle, string colorText)
    {
        if (string.IsNullOrEmpty(lineStyle))
        {
            return;
        }
        Color color = Color.Empty;
        if (!string.IsNullOrEmpty(colorText))
        {
            color = StyleParser.ParseColor(colorText);
        }
        CellBorderType borderStyle = ParseLineStyle(width, lineStyle);
        if (borderTypes == null)
        {
            if (!color.IsEmpty)
            {
                style.Borders[BorderType.BottomBorder].Color = color;
                style.Borders[BorderType.LeftBorder].Color = color;
                style.Borders[BorderType.RightBorder].Color = color;
                style.Borders[BorderType.TopBorder].Color = color;
            }
            style.Borders[BorderType.BottomBorder].LineStyle = borderStyle;
            style.Borders[BorderType.LeftBorder].LineStyle = borderStyle;
            style.Borders[BorderType.RightBorder].LineStyle = borderStyle;
            style.Borders[BorderType.TopBorder].LineStyle = borderStyle;
        }
        else
        {
            foreach (BorderType borderType in borderTypes)
            {
                if (!color.IsEmpty)
                {
                    style.Borders[borderType].Color = color;
                }
                style.Borders[borderType].LineStyle = borderStyle;
            }
        }
    }

    public static void ApplyBorderShorthand(string side, string value, Style style)
    {
        // Only values containing a space are split into tokens; a space-free value changes nothing
        // unless it equals the one keyword handled at the end.
        if (value.IndexOf(' ') != -1)
        {
            SplitBorderTokens(value.Split(' '), out var lineStyle, out var width, out var colorText);
            if (!string.IsNullOrEmpty(colorText))
            {
                colorText = CssValueFormatter.NormalizeStyleString(colorText);
            }
            if (colorText != null && lineStyle != null)
            {
                CellBorderType borderStyle = ParseLineStyle(width, lineStyle);
                // Any side other than the one name the code applies to all four outer sides sets
                // just that side through GetBorderType, so unknown names land on Vertical.
                if (!side.Equals(StringTable.xjd(-301252881)))
                {
                    BorderType borderType = GetBorderType(side);
                    style.Borders[borderType].Color = StyleParser.ParseColor(colorText);
                    style.Borders[borderType].LineStyle = borderStyle;
                    return;
                }
                // A colour token may carry several colours separated by ';', assigned to sides by
                // how many parts there are.
                if (colorText.IndexOf(';') != -1)
                {
                    string[] parts = colorText.Split(';');
                    switch (parts.Length)
                    {
                        case 1:
                            {
                                string colorName = parts[0];
                                Color color = StyleParser.ParseColor(colorName);
                                style.Borders[BorderType.BottomBorder].Color = color;
                                style.Borders[BorderType.BottomBorder].LineStyle = borderStyle;
                                style.Borders[BorderType.LeftBorder].Color = StyleParser.ParseColor(colorName);
                                style.Borders[BorderType.LeftBorder].LineStyle = borderStyle;
                                style.Borders[BorderType.RightBorder].Color = StyleParser.ParseColor(colorName);
                                style.Borders[BorderType.RightBorder].LineStyle = borderStyle;
                                style.Borders[BorderType.TopBorder].Color = StyleParser.ParseColor(colorName);
                                style.Borders[BorderType.TopBorder].LineStyle = borderStyle;
                                return;
                            }
                        case 2:
                            {
                                // Two parts: the first colours bottom and top, the second left and
                                // right; "a;b" gives bottom and top a, left and right b.
                                style.Borders[BorderType.BottomBorder].Color = StyleParser.ParseColor(parts[0]);
                                style.Borders[BorderType.BottomBorder].LineStyle = borderStyle;
                                style.Borders[BorderType.TopBorder].Color = StyleParser.ParseColor(parts[0]);
                                style.Borders[BorderType.TopBorder].LineStyle = borderStyle;
                                string colorName = parts[1];
                                Color color = StyleParser.ParseColor(colorName);
                                style.Borders[BorderType.LeftBorder].Color = color;
                                style.Borders[BorderType.LeftBorder].LineStyle = borderStyle;
                                style.Borders[BorderType.RightBorder].Color = StyleParser.ParseColor(colorName);
                                style.Borders[BorderType.RightBorder].LineStyle = borderStyle;
                                return;
                            }
                        case 3:
                            // Three parts: the first goes to bottom, the second to left and right,
                            // the third to top.
                            style.Borders[BorderType.BottomBorder].Color = StyleParser.ParseColor(parts[0]);
                            style.Borders[BorderType.BottomBorder].LineStyle = borderStyle;
                            style.Borders[BorderType.TopBorder].Color = StyleParser.ParseColor(parts[2]);
                            style.Borders[BorderType.TopBorder].LineStyle = borderStyle;
                            style.Borders[BorderType.LeftBorder].Color = StyleParser.ParseColor(parts[1]);
                            style.Borders[BorderType.LeftBorder].LineStyle = borderStyle;
                            style.Borders[BorderType.RightBorder].Color = StyleParser.ParseColor(parts[1]);
                            style.Borders[BorderType.RightBorder].LineStyle = borderStyle;
                            return;
                        default:
                            // Four or more parts: parts 0 to 3 go to bottom, right, top and left
                            // in that order, and further parts are ignored.
                            style.Borders[BorderType.BottomBorder].Color = StyleParser.ParseColor(parts[0]);
                            style.Borders[BorderType.BottomBorder].LineStyle = borderStyle;
                            style.Borders[BorderType.RightBorder].Color = StyleParser.ParseColor(parts[1]);
                            style.Borders[BorderType.RightBorder].LineStyle = borderStyle;
                            style.Borders[BorderType.TopBorder].Color = StyleParser.ParseColor(parts[2]);
                            style.Borders[BorderType.TopBorder].LineStyle = borderStyle;
                            style.Borders[BorderType.LeftBorder].Color = StyleParser.ParseColor(parts[3]);
                            style.Borders[BorderType.LeftBorder].LineStyle = borderStyle;
                            return;
                    }
                }
                // A single colour goes with the line style to all four outer sides.
                Color borderColor = StyleParser.ParseColor(colorText);
                style.Borders[BorderType.BottomBorder].Color = borderColor;
                style.Borders[BorderType.BottomBorder].LineStyle = borderStyle;
                style.Borders[BorderType.LeftBorder].Color = borderColor;
                style.Borders[BorderType.LeftBorder].LineStyle = borderStyle;
                style.Borders[BorderType.RightBorder].Color = borderColor;
                style.Borders[BorderType.RightBorder].LineStyle = borderStyle;
                style.Borders[BorderType.TopBorder].Color = borderColor;
                style.Borders[BorderType.TopBorder].LineStyle = borderStyle;
                return;
            }
            // Without a colour token, style and width together change only line styles and keep
            // existing colours; a style without width, or no style at all, leaves the Style
            // untouched.
            if (lineStyle != null && width != null)
            {
                CellBorderType lineType = ParseLineStyle(width, lineStyle);
                if (!side.Equals(StringTable.xjd(-301252881)))
                {
                    BorderType borderType = GetBorderType(side);
                    style.Borders[borderType].LineStyle = lineType;
                    return;
                }
                style.Borders[BorderType.BottomBorder].LineStyle = lineType;
                style.Borders[BorderType.TopBorder].LineStyle = lineType;
                style.Borders[BorderType.LeftBorder].LineStyle = lineType;
                style.Borders[BorderType.RightBorder].LineStyle = lineType;
                return;
            }
        }
        else if (value.Equals(StringTable.xjd(-301365065)))
        {
            // A space-free value equal to this keyword clears the line style of the named side, or
            // of the four outer sides for the all-sides name; colours are not touched.
            if (!side.Equals(StringTable.xjd(-301252881)))
            {
                BorderType borderType = GetBorderType(side);
                style.Borders[borderType].LineStyle = CellBorderType.None;
                return;
            }
            style.Borders[BorderType.BottomBorder].LineStyle = CellBorderType.None;
            style.Borders[BorderType.TopBorder].LineStyle = CellBorderType.None;
            style.Borders[BorderType.LeftBorder].LineStyle = CellBorderType.None;
            style.Borders[BorderType.RightBorder].LineStyle = CellBorderType.None;
        }
    }
}
