/*
 * Tests number-format strings for date or time content and for text sections, and copies style,
 * font, border and alignment attributes from one style or font to another under a StyleFlag. It
 * also translates built-in style ids to display names and back, and builds the built-in named
 * styles from a workbook's default style. No state is kept apart from the read-only date regex, so
 * every method works only on its arguments. IsCustomDateTime falls back to the IsDateFormat text
 * heuristic when it has no worksheet collection. CreateBuiltInStyle hands the shared font and fill
 * setup of the Accent styles to the two CreateBuiltTheme helpers at the end.
 */
using System;
using System.Drawing;
using SkiaSharp;
using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Cells.Rendering;
using System.Linq;
using Aspose.Cells.Charts;

namespace Aspose.Cells
{
    /// <summary>
    /// Holds only static members, and its one field is read-only, so calls can run in any order and
    /// share nothing but the regex text.
    /// </summary>
    internal class StyleUtil
    {
        /// <summary>
        /// Alternation of date and time tokens that IsDateFormat matches with IgnoreCase, so yyyy
        /// hits YYYY and h:mm hits H:MM. One hit anywhere in the stripped format is enough; 0.00 M-
        /// matches through the M- token. Only ^D$ is anchored, and it needs the whole stripped
        /// format to be a lone D or d.
        /// </summary>
        internal static readonly string DateFormatPattern = @"MMM|DD|DDD|YYYY|M/|/M|D/|D\\|/D|Y/|/Y|-M|M-|-D|D-|-Y|Y-|MM|M/D|D/M|M-D|D-M|^D$|\[H\]|H:MM|MM:SS|年|月|日|时|分|秒|MD";
        /// <summary>
        /// Maps an xf index to the index of a pool style that carries only that style's borders,
        /// caching results in map. Non-positive indices and 15 short-circuit to 15, which is also
        /// returned when the referenced style has no borders. Only the border path adds to map, so
        /// a borderless xf is looked up in the pool again on each call.
        /// </summary>
        internal static int GetBorderStyle(WorksheetCollection sheets, System.Collections.Hashtable map, int xf)
        {
            // An xf of 0 or below, and xf 15, bypass both the cache and the pool, and the caller
            // gets 15 back.
            if (xf <= 0 || xf == 15)
            {
                return 15;
            }

            // A hit returns the index stored by an earlier call with the same map and xf.
            object obj = map[xf];
            if (obj != null)
            {
                return (int)obj;
            }

            // GetRefStyle gives the pool style for xf; it is only read, and its borders are copied
            // into a separate Style below.
            Style s2 = sheets.StylePool.GetRefStyle(xf);
            if (s2.HasBorders)
            {
                // A fresh Style receives only the line style and color of each border, so s2's
                // font, fill, number format and alignment are not copied into the style that is
                // searched for.
                Style s = new Style(sheets);
                foreach (Border b in s2.Borders.borderList)
                {
                    // Null entries in borderList are skipped, leaving that border of s at whatever
                    // the new Style already holds.
                    if (b == null)
                    {
                        continue;
                    }

                    // Each border is indexed by its own BorderOption, so every side lands on the
                    // same side of s.
                    s.Borders[b.BorderOption].LineStyle = b.LineStyle;
                    s.Borders[b.BorderOption].InternalColor = b.InternalColor;
                }
                // FindXFIndex resolves the border-only style against the pool; the result is
                // stored under the original xf, not under the found index.
                int t = sheets.StylePool.FindXFIndex(s);
                // Hashtable.Add throws on an existing key, which the lookup above rules out for
                // this xf.
                map.Add(xf, t);
                return t;
            }
            else
            {
                return 15;
            }
        }
        /// <summary>
        /// Text heuristic for date formats: strips literal and escaped parts of the format, then
        /// searches the rest for any DateFormatPattern token. For #,##0 with a quoted d after it,
        /// the quoted d is dropped, nothing matches, and the result is false; dd/mm/yyyy keeps its
        /// letters and matches DD, so the result is true. Square brackets are not stripped, so
        /// their letters stay in the searched text. rhv must not be null, since its Length is read
        /// first.
        /// </summary>
        internal static bool IsDateFormat(string rhv)
        {
            int len = rhv.Length;
            // A capacity of len is enough because characters are only dropped, never added.
            System.Text.StringBuilder sb = new System.Text.StringBuilder(len);
            for (int i = 0; i < len; i++)
            {
                switch (rhv[i])
                {
                    // Skips everything up to the closing double quote, and the outer loop's i++
                    // then steps past it. An unclosed quote leaves i at len and ends the scan, so
                    // the rest of the format is ignored.
                    case '"':
                        i++;
                        for (; i < len; i++)
                        {
                            if (rhv[i] == '"')
                            {
                                break;
                            }
                        }
                        break;
                    // Single-quoted text is skipped the same way as double-quoted text, with the
                    // same result for an unclosed quote.
                    case '\'':
                        i++;
                        for (; i < len; i++)
                        {
                            if (rhv[i] == '\'')
                            {
                                break;
                            }
                        }
                        break;
                    // A backslash escapes the next character, and both are dropped. In 0\d only 0
                    // remains, so the literal d never counts as a day token.
                    case '\\':
                        i++;
                        break;
                    // '*' and '_' each take the next character as their argument, and that
                    // character is dropped with them; in #,##0_) the ) disappears and #,##0 is
                    // searched.
                    case '*':
                        i++;
                        break;
                    case '_':
                        i++;
                        break;
                    default:
                        sb.Append(rhv[i]);
                        break;
                }
            }
            // value holds only the characters outside quotes and escapes, and one regex hit
            // anywhere in it decides the result.
            string value = sb.ToString();
            return System.Text.RegularExpressions.Regex.IsMatch(value, DateFormatPattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        }
        /// <summary>
        /// Decides whether format code c is a date or time format. Without a worksheet collection
        /// only the IsDateFormat text heuristic is available; with one, the workbook's formatter is
        /// asked for c's pattern type. A Conditional pattern is treated as a FormatterCombination,
        /// and the result is true as soon as any one of its sections is typed DateTime, even when
        /// the first section is numeric.
        /// </summary>
        internal static bool IsCustomDateTime(WorksheetCollection sheets, string c)
        {
            if (sheets == null)
            {
                return IsDateFormat(c);
            }
            // GetFormatter parses c through the workbook settings, so on this path the answer
            // follows the workbook's format parser rather than the regex.
            Aspose.Cells.Format.ICellsFormatter f = sheets.Workbook.Settings.FormatRelInfo.GetFormatter(c, false);
            if (f.NumberPatternType == NumberPatternType.Conditional)
            {
                foreach (Aspose.Cells.Format.ICellsFormatter f2 in ((Aspose.Cells.Format.FormatterCombination)f).Formatters)
                {
                    if (f2.NumberPatternType == NumberPatternType.DateTime)
                    {
                        return true;
                    }
                }
                return false;
            }
            else
            {
                // Any pattern type other than DateTime, such as a number or text type, yields
                // false.
                return (f.NumberPatternType == NumberPatternType.DateTime);
            }
        }
        /// <summary>
        /// Checks a custom format's text sections: returns false when any ';'-separated section
        /// contains '@' together with at least one other counted character, else true. Formats
        /// without '@', and null or empty ones, pass at once. Examples: @ gives true; 0;@ gives
        /// true because each section is checked on its own; @ kg gives false because the space, k
        /// and g count; @ followed by a quoted kg gives true because quoted text is not counted.
        /// </summary>
        internal static bool CheckCustom(string custom)
        {
            if (string.IsNullOrEmpty(custom) || custom.IndexOf('@') == -1)
            {
                return true;
            }
            char[] chars = custom.ToCharArray();
            int len = chars.Length;
            // txtcount counts the characters in the current section that lie outside delimiters
            // and escapes, and b records whether that section has an '@'. Both are reset at each
            // ';'.
            int txtcount = 0;
            bool b = false;
            for (int i = 0; i < len; i++)
            {
                switch (chars[i])
                {
                    // Delimited text is skipped up to its closing character: the same quote, or
                    // ']' for '['. A ';' or '@' inside it neither ends a section nor counts. If
                    // that character never comes, the rest of the string is skipped.
                    case '"':
                    case '\'':
                    case '[':
                        char c = chars[i] == '[' ? ']' : chars[i];
                        i++;
                        for (; i < len; i++)
                        {
                            if (chars[i] == c)
                            {
                                break;
                            }
                        }
                        break;
                    case '*':
                    case '\\':
                    case '_':
                        // The escape or fill character and the character after it are skipped
                        // without counting, so @ followed by \x still passes.
                        i++;
                        break;
                    // Ends a section: a section that mixes '@' with counted characters fails at
                    // once, otherwise the counters restart for the next section. An empty section,
                    // such as the middle of 0;;@, counts nothing and passes.
                    case ';':
                        if (b && txtcount > 0)
                        {
                            return false;
                        }
                        b = false;
                        txtcount = 0;
                        break;
                    // Several '@' in one section only set b and are not counted, so @@ passes.
                    case '@':
                        b = true;
                        break;
                    default:
                        txtcount++;
                        break;
                }
            }
            // The last section has no trailing ';', so it gets the same test after the loop.
            if (b && txtcount > 0)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Copies the attribute groups chosen by flag from sourceStyle to destStyle, in a fixed
        /// order: borders, font, number format, alignment, shading, then protection and quote
        /// prefix. A group flag (Borders, Font, Alignments) copies the whole group; otherwise each
        /// member flag copies one attribute. Only the whole-border copy calls SetModified in this
        /// method.
        /// </summary>
        internal static void ApplyStyle(Style sourceStyle, Style destStyle, StyleFlag flag)
        {
            // All is expanded into a local StyleFlag with the listed members set, and the caller's
            // flag object is left unchanged. Alignments and QuotePrefix are not set on the
            // replacement, so with All the alignment members are copied one by one below, and the
            // quote prefix is copied only if a new StyleFlag already has it set.
            if (flag.All)
            {
                flag = new StyleFlag();
                flag.Borders = true;
                flag.Font = true;
                flag.CellShading = true;
                flag.HideFormula = true;
                flag.HorizontalAlignment = true;
                flag.Indent = true;
                flag.Locked = true;
                flag.NumberFormat = true;
                flag.Rotation = true;
                flag.ShrinkToFit = true;
                flag.TextDirection = true;
                flag.VerticalAlignment = true;
                flag.WrapText = true;
            }

            if (flag.Borders)
            {
                // Copy takes the whole border collection, and the Borders modify flag is then set
                // on destStyle.
                destStyle.Borders.Copy(sourceStyle.Borders, null);
                destStyle.SetModified(StyleModifyFlag.Borders);
            }
            else
            {
                // Each side copies the color and the line style of one border; sides whose flag is
                // off keep destStyle's current border.
                if (flag.LeftBorder)
                {
                    destStyle.Borders[BorderType.LeftBorder].Color = sourceStyle.Borders[BorderType.LeftBorder].Color;
                    destStyle.Borders[BorderType.LeftBorder].LineStyle = sourceStyle.Borders[BorderType.LeftBorder].LineStyle;
                }

                if (flag.RightBorder)
                {
                    destStyle.Borders[BorderType.RightBorder].Color = sourceStyle.Borders[BorderType.RightBorder].Color;
                    destStyle.Borders[BorderType.RightBorder].LineStyle = sourceStyle.Borders[BorderType.RightBorder].LineStyle;
                }

                if (flag.TopBorder)
                {
                    destStyle.Borders[BorderType.TopBorder].Color = sourceStyle.Borders[BorderType.TopBorder].Color;
                    destStyle.Borders[BorderType.TopBorder].LineStyle = sourceStyle.Borders[BorderType.TopBorder].LineStyle;
                }

                if (flag.BottomBorder)
                {
                    destStyle.Borders[BorderType.BottomBorder].Color = sourceStyle.Borders[BorderType.BottomBorder].Color;
                    destStyle.Borders[BorderType.BottomBorder].LineStyle = sourceStyle.Borders[BorderType.BottomBorder].LineStyle;
                }

                if (flag.DiagonalDownBorder)
                {
                    destStyle.Borders[BorderType.DiagonalDown].Color = sourceStyle.Borders[BorderType.DiagonalDown].Color;
                    destStyle.Borders[BorderType.DiagonalDown].LineStyle = sourceStyle.Borders[BorderType.DiagonalDown].LineStyle;
                }

                if (flag.DiagonalUpBorder)
                {
                    destStyle.Borders[BorderType.DiagonalUp].Color = sourceStyle.Borders[BorderType.DiagonalUp].Color;
                    destStyle.Borders[BorderType.DiagonalUp].LineStyle = sourceStyle.Borders[BorderType.DiagonalUp].LineStyle;
                }
            }

            if (flag.Font)
            {
                // Font.Copy takes every font attribute in one call; the else branch copies only
                // the attributes whose flags are set.
                destStyle.Font.Copy((sourceStyle.Font), null);
            }
            else
            {
                // Each member flag copies one font attribute, and flags left off keep destStyle's
                // value.
                if (flag.FontBold)
                    destStyle.Font.IsBold = sourceStyle.Font.IsBold;
                if (flag.FontColor)
                    destStyle.Font.Color = sourceStyle.Font.Color;
                if (flag.FontItalic)
                    destStyle.Font.IsItalic = sourceStyle.Font.IsItalic;
                if (flag.FontName)
                {
                    // The name is set with true as the second argument and the source's scheme
                    // type. The Font overload below passes true only when the source name is
                    // itself marked modified.
                    destStyle.Font.SetInternalName(sourceStyle.Font.Name, true, sourceStyle.Font.SchemeType);
                }
                if (flag.FontScript)
                    destStyle.Font.BaseLine = sourceStyle.Font.BaseLine;
                if (flag.FontSize)
                    destStyle.Font.Size = sourceStyle.Font.Size;
                if (flag.FontStrike)
                    destStyle.Font.IsStrikeout = sourceStyle.Font.IsStrikeout;
                if (flag.FontUnderline)
                    destStyle.Font.Underline = sourceStyle.Font.Underline;
            }

            if (flag.NumberFormat)
            {
                // The number format moves as one unit through ApplyNumberFormat; this method has
                // no finer flags for it.
                destStyle.ApplyNumberFormat(sourceStyle);
            }

            // Alignments copies all seven alignment attributes together, and the indent goes
            // through SetInternalIndentLevel as in the branch below.
            if (flag.Alignments)
            {
                destStyle.HorizontalAlignment = sourceStyle.HorizontalAlignment;
                destStyle.VerticalAlignment = sourceStyle.VerticalAlignment;
                destStyle.SetInternalIndentLevel(sourceStyle.IndentLevel);
                destStyle.RotationAngle = sourceStyle.RotationAngle;
                destStyle.IsTextWrapped = sourceStyle.IsTextWrapped;
                destStyle.ShrinkToFit = sourceStyle.ShrinkToFit;
                destStyle.TextDirection = sourceStyle.TextDirection;
            }
            else
            {
                // Horizontal alignment is also copied when Indent is requested and the source
                // indent is non-zero, so the indent arrives with the source's alignment. With only
                // flag.Indent set and a source indent of 2, dest gets the source's horizontal
                // alignment and indent 2. With a source indent of 0, only indent 0 is written and
                // dest keeps its alignment.
                if (flag.HorizontalAlignment || (flag.Indent && sourceStyle.IndentLevel != 0))
                    destStyle.HorizontalAlignment = sourceStyle.HorizontalAlignment;

                if (flag.VerticalAlignment)
                    destStyle.VerticalAlignment = sourceStyle.VerticalAlignment;
                // The indent level is written through SetInternalIndentLevel, after any horizontal
                // alignment change above.
                if (flag.Indent)
                    destStyle.SetInternalIndentLevel(sourceStyle.IndentLevel);

                if (flag.Rotation)
                    destStyle.RotationAngle = sourceStyle.RotationAngle;

                if (flag.WrapText)
                    destStyle.IsTextWrapped = sourceStyle.IsTextWrapped;

                if (flag.ShrinkToFit)
                    destStyle.ShrinkToFit = sourceStyle.ShrinkToFit;

                if (flag.TextDirection)
                    destStyle.TextDirection = sourceStyle.TextDirection;
            }

            // Shading copies foreground color, background color and pattern together; there is no
            // per-member flag for them.
            if (flag.CellShading)
            {
                destStyle.ForegroundColor = sourceStyle.ForegroundColor;
                destStyle.BackgroundColor = sourceStyle.BackgroundColor;
                destStyle.Pattern = sourceStyle.Pattern;
            }

            // Locked and HideFormula each copy one protection setting, independently of each
            // other.
            if (flag.Locked)
            {
                destStyle.IsLocked = sourceStyle.IsLocked;
            }
            if (flag.HideFormula)
            {
                destStyle.IsFormulaHidden = sourceStyle.IsFormulaHidden;
            }
            // The quote prefix is copied through InnnerQuotePrefix; the All expansion above does
            // not set this flag.
            if (flag.QuotePrefix)
            {
                destStyle.InnnerQuotePrefix = sourceStyle.InnnerQuotePrefix;
            }
        }
        /// <summary>
        /// Applys font format only.
        /// </summary>
        internal static void ApplyStyle(Style sourceStyle, Font destFont, StyleFlag flag)
        {
            // Forwards sourceStyle's font to the Font overload, so Font or All copy the whole font
            // and other flags copy single attributes.
            ApplyStyle(sourceStyle.Font, destFont, flag);
        }
        /// <summary>
        /// Copies font attributes between two fonts: Font or All copies everything through Copy,
        /// otherwise each Font* member flag copies one attribute. All is tested here because,
        /// unlike the Style overload, this method does not expand it into individual flags first.
        /// </summary>
        internal static void ApplyStyle(Font source, Font destFont, StyleFlag flag)
        {
            if (flag.Font || flag.All)
            {
                destFont.Copy(source, null);
            }
            else
            {
                if (flag.FontBold)
                    destFont.IsBold = source.IsBold;
                if (flag.FontColor)
                    destFont.Color = source.Color;
                if (flag.FontItalic)
                    destFont.IsItalic = source.IsItalic;
                if (flag.FontName)
                {
                    // The second argument of SetInternalName follows whether the source's name is
                    // marked modified: true when it is, false when it is not. The source's scheme
                    // type is passed in both cases.
                    bool bRemoveSchemeType = source.IsModified(StyleModifyFlag.FontName);
                    destFont.SetInternalName(source.Name, bRemoveSchemeType, source.SchemeType);
                }
                if (flag.FontScript)
                    destFont.BaseLine = source.BaseLine;
                if (flag.FontSize)
                    destFont.Size = source.Size;
                if (flag.FontStrike)
                    destFont.IsStrikeout = source.IsStrikeout;
                if (flag.FontUnderline)
                    destFont.Underline = source.Underline;
            }
        }
        /// <summary>
        /// 文本框中的富文本用样式
        /// </summary>
        internal static void ApplyShapeRichText(Font source, Font destFont, StyleFlag flag)
        {
            // Same Font or All test as the Font overload; the differences lie in how a copied name
            // is set below.
            if (flag.Font || flag.All)
            {
                destFont.Copy(source, null);
            }
            else
            {
                if (flag.FontBold)
                    destFont.IsBold = source.IsBold;
                else if (source.IsBold && destFont.IsModified(StyleModifyFlag.FontWeight))
                {
                }
                if (flag.FontColor)
                    destFont.Color = source.Color;
                if (flag.FontItalic)
                    destFont.IsItalic = source.IsItalic;
                // The name is set with false and FontSchemeType.None whatever the source's scheme
                // type, so the destination font ends with no scheme type. The Font overload
                // instead passes the source's SchemeType.
                if (flag.FontName)
                    destFont.SetInternalName(source.Name, false, FontSchemeType.None);
                if (flag.FontScript)
                    destFont.BaseLine = source.BaseLine;
                if (flag.FontSize)
                    destFont.Size = source.Size;
                if (flag.FontStrike)
                    destFont.IsStrikeout = source.IsStrikeout;
                if (flag.FontUnderline)
                    destFont.Underline = source.Underline;
            }
        }
        /// <summary>
        /// Copies only the font attributes that source marks as modified, with no StyleFlag, and
        /// leaves every other attribute of destFont alone. A source with only size and color
        /// modified changes just those two on destFont.
        /// </summary>
        internal static void ApplyFont(Font source, Font destFont)
        {
            if (source.IsModified(StyleModifyFlag.FontWeight))
                destFont.IsBold = source.IsBold;
            if (source.IsModified(StyleModifyFlag.FontColor))
                destFont.Color = source.Color;
            if (source.IsModified(StyleModifyFlag.FontItalic))
                destFont.IsItalic = source.IsItalic;
            // As in ApplyShapeRichText, a copied name is set with false and FontSchemeType.None.
            if (source.IsModified(StyleModifyFlag.FontName))
                destFont.SetInternalName(source.Name, false, FontSchemeType.None);
            if (source.IsModified(StyleModifyFlag.FontScript))
                destFont.BaseLine = source.BaseLine;
            if (source.IsModified(StyleModifyFlag.FontSize))
                destFont.Size = source.Size;
            if (source.IsModified(StyleModifyFlag.FontStrike))
                destFont.IsStrikeout = source.IsStrikeout;
            if (source.IsModified(StyleModifyFlag.FontUnderline))
                destFont.Underline = source.Underline;
        }
        /// <summary>
        /// Returns the display name for a built-in style id, or name unchanged for ids it does not
        /// list (12 to 14, and anything outside 0 to 53). Ids 1 and 2 take a level suffix from
        /// name: the text after its first underscore is appended, so id 1 with RowLevel_3 gives
        /// RowLevel_3, and with Foo_2 gives RowLevel_2. Without an underscore, the bare RowLevel or
        /// ColumnLevel is returned.
        /// </summary>
        internal static string GetBuiltinName(int id, string name)
        {
            switch (id)
            {
                case 0:
                    return "Normal";
                case 1:
                    if (name != null)
                    {
                        int i = name.IndexOf('_');
                        // Substring(i + 1) takes everything after the first underscore, so
                        // RowLevel_ alone gives RowLevel_ with an empty suffix.
                        return (i == -1) ? "RowLevel" : ("RowLevel_" + name.Substring(i + 1));
                    }
                    // A null name for id 1 or 2 breaks out here, and null comes back through the
                    // final return.
                    break;
                case 2:
                    if (name != null)
                    {
                        int i = name.IndexOf('_');
                        return (i == -1) ? "ColumnLevel" : ("ColumnLevel_" + name.Substring(i + 1));
                    }
                    break;
                case 3:
                    return "Comma";
                case 4:
                    return "Currency";
                case 5:
                    return "Percent";
                case 6:
                    return "Comma [0]";
                case 7:
                    return "Currency [0]";
                case 8:
                    return "Hyperlink";
                case 9:
                    return "Followed Hyperlink";
                case 10:
                    return "Note";
                case 11:
                    return "Warning Text";
                case 15:
                    return "Title";
                case 16:
                    return "Header 1";
                case 17:
                    return "Header 2";
                case 18:
                    return "Header 3";
                case 19:
                    return "Header 4";
                case 20:
                    return "Input";
                case 21:
                    return "Output";
                case 22:
                    return "Calculation";
                case 23:
                    return "Check Cell";
                case 24:
                    return "Linked Cell";
                case 25:
                    return "Total";
                case 26:
                    return "Good";
                case 27:
                    return "Bad";
                case 28:
                    return "Neutral";
                case 29:
                    return "Accent1";
                case 30:
                    return "20% - Accent1";
                case 31:
                    return "40% - Accent1";
                case 32:
                    return "60% - Accent1";
                case 33:
                    return "Accent2";
                case 34:
                    return "20% - Accent2";
                case 35:
                    return "40% - Accent2";
                case 36:
                    return "60% - Accent2";
                case 37:
                    return "Accent3";
                case 38:
                    return "20% - Accent3";
                case 39:
                    return "40% - Accent3";
                case 40:
                    return "60% - Accent3";
                case 41:
                    return "Accent4";
                case 42:
                    return "20% - Accent4";
                case 43:
                    return "40% - Accent4";
                case 44:
                    return "60% - Accent4";
                case 45:
                    return "Accent5";
                case 46:
                    return "20% - Accent5";
                case 47:
                    return "40% - Accent5";
                case 48:
                    return "60% - Accent5";
                case 49:
                    return "Accent6";
                case 50:
                    return "20% - Accent6";
                case 51:
                    return "40% - Accent6";
                case 52:
                    return "60% - Accent6";
                case 53:
                    return "Explanatory Text";
                default:
                    break;
            }
            // Unlisted ids fall through to here and keep the caller's name, which may be null.
            return name;
        }
        /// <summary>
        /// Inverse of GetBuiltinName for the fixed names only: the match is exact and
        /// case-sensitive, RowLevel and ColumnLevel names are not recognised, and anything else,
        /// including null, yields -1. For example, Currency [0] gives 7 and currency gives -1.
        /// </summary>
        internal static int ToBuiltinId(string name)
        {
            switch (name)
            {
                case "Normal":
                    return 0;
                case "Comma":
                    return 3;
                case "Currency":
                    return 4;
                case "Percent":
                    return 5;
                case "Comma [0]":
                    return 6;
                case "Currency [0]":
                    return 7;
                case "Hyperlink":
                    return 8;
                case "Followed Hyperlink":
                    return 9;
                case "Note":
                    return 10;
                case "Warning Text":
                    return 11;
                case "Title":
                    return 15;
                case "Header 1":
                    return 16;
                case "Header 2":
                    return 17;
                case "Header 3":
                    return 18;
                case "Header 4":
                    return 19;
                case "Input":
                    return 20;
                case "Output":
                    return 21;
                case "Calculation":
                    return 22;
                case "Check Cell":
                    return 23;
                case "Linked Cell":
                    return 24;
                case "Total":
                    return 25;
                case "Good":
                    return 26;
                case "Bad":
                    return 27;
                case "Neutral":
                    return 28;
                case "Accent1":
                    return 29;
                case "20% - Accent1":
                    return 30;
                case "40% - Accent1":
                    return 31;
                case "60% - Accent1":
                    return 32;
                case "Accent2":
                    return 33;
                case "20% - Accent2":
                    return 34;
                case "40% - Accent2":
                    return 35;
                case "60% - Accent2":
                    return 36;
                case "Accent3":
                    return 37;
                case "20% - Accent3":
                    return 38;
                case "40% - Accent3":
                    return 39;
                case "60% - Accent3":
                    return 40;
                case "Accent4":
                    return 41;
                case "20% - Accent4":
                    return 42;
                case "40% - Accent4":
                    return 43;
                case "60% - Accent4":
                    return 44;
                case "Accent5":
                    return 45;
                case "20% - Accent5":
                    return 46;
                case "40% - Accent5":
                    return 47;
                case "60% - Accent5":
                    return 48;
                case "Accent6":
                    return 49;
                case "20% - Accent6":
                    return 50;
                case "40% - Accent6":
                    return 51;
                case "60% - Accent6":
                    return 52;
                case "Explanatory Text":
                    return 53;
                default:
                    return -1;
            }
        }
        /// <summary>
        /// Builds a new built-in style of the given type from the workbook's default style ds; the
        /// style is not added to any collection here. Normal copies the whole default style, and
        /// the number-format styles set only Number. The other types copy the default font name and
        /// size, or use fixed ones, and then set font color, fill and borders. Each branch sets its
        /// display name and returns, and unhandled types return null.
        /// </summary>
        internal static Style CreateBuiltInStyle(BuiltinStyleType type, WorksheetCollection worksheets)
        {
            Style cs = new Style(worksheets);
            // BuiltinId is set directly from the enum's integer value, with no lookup.
            cs.BuiltinId = (int)type;
            // IsCellStyle is false for every style built here, and it is set before any branch
            // runs.
            cs.IsCellStyle = false;
            // ds supplies the font name, scheme and size that most branches copy; Normal copies
            // all of it.
            Style ds = worksheets.DefaultStyle;
            switch (type)
            {
                case BuiltinStyleType.Normal:
                    // Normal starts as a full copy of ds through InnerCopy and is then renamed.
                    cs.InnerCopy(ds, null);
                    cs.SetInternalName("Normal");
                    return cs;
                case BuiltinStyleType.Comma:
                    // Only the built-in number format index is set; font, fill and borders keep
                    // the new Style's values. The comma, currency and percent styles differ only
                    // in that index and the name.
                    cs.Number = 43;
                    cs.SetInternalName("Comma");
                    return cs;
                case BuiltinStyleType.Comma1:
                    cs.Number = 41;
                    cs.SetInternalName("Comma [0]");
                    return cs;
                case BuiltinStyleType.Currency:
                    cs.Number = 44;
                    cs.SetInternalName("Currency");
                    return cs;
                case BuiltinStyleType.Currency1:
                    cs.Number = 42;
                    cs.SetInternalName("Currency [0]");
                    return cs;
                case BuiltinStyleType.Percent:
                    cs.Number = 9;
                    cs.SetInternalName("Percent");
                    return cs;
                case BuiltinStyleType.Hyperlink:
                    cs.SetInternalName("Hyperlink");
                    // Hyperlink takes the default font's name, scheme type and size, then a blue
                    // RGB color and a single underline. FollowedHyperlink below is built with the
                    // same steps and the same color.
                    cs.Font.SetInternalName(ds.Font.Name, true, ds.Font.SchemeType);
                    cs.Font.Size = ds.Font.Size;
                    cs.Font.InternalColor = new InternalColor(false, ColorType.RGB, System.Drawing.Color.Blue.ToArgb());
                    // The color goes into Font.InternalColor directly, and SetModified then marks
                    // FontColor on the style; most later branches repeat this pair.
                    cs.SetModified(StyleModifyFlag.FontColor);
                    cs.Font.Underline = FontUnderlineType.Single;
                    return cs;
                case BuiltinStyleType.FollowedHyperlink:
                    cs.SetInternalName("Followed Hyperlink");
                    cs.Font.SetInternalName(ds.Font.Name, true, ds.Font.SchemeType);
                    cs.Font.Size = ds.Font.Size;
                    cs.Font.InternalColor = new InternalColor(false, ColorType.RGB, System.Drawing.Color.Blue.ToArgb());
                    cs.SetModified(StyleModifyFlag.FontColor);
                    cs.Font.Underline = FontUnderlineType.Single;
                    return cs;
                case BuiltinStyleType.Accent1:
                    // Accent1 to Accent6 pair theme font color 0 with a solid fill of theme colors
                    // 4 to 9, in order, at tint 0.
                    CreateBuiltThemeFont(cs, ds, 0);
                    CreateBuiltThemePattern(cs, 4, 0);
                    cs.SetInternalName("Accent1");
                    return cs;
                case BuiltinStyleType.Accent2:
                    CreateBuiltThemeFont(cs, ds, 0);
                    CreateBuiltThemePattern(cs, 5, 0);
                    cs.SetInternalName("Accent2");
                    return cs;
                case BuiltinStyleType.Accent3:
                    CreateBuiltThemeFont(cs, ds, 0);
                    CreateBuiltThemePattern(cs, 6, 0);
                    cs.SetInternalName("Accent3");
                    return cs;
                case BuiltinStyleType.Accent4:
                    CreateBuiltThemeFont(cs, ds, 0);
                    CreateBuiltThemePattern(cs, 7, 0);
                    cs.SetInternalName("Accent4");
                    return cs;
                case BuiltinStyleType.Accent5:
                    CreateBuiltThemeFont(cs, ds, 0);
                    CreateBuiltThemePattern(cs, 8, 0);
                    cs.SetInternalName("Accent5");
                    return cs;
                case BuiltinStyleType.Accent6:
                    CreateBuiltThemeFont(cs, ds, 0);
                    CreateBuiltThemePattern(cs, 9, 0);
                    cs.SetInternalName("Accent6");
                    return cs;
                case BuiltinStyleType.TwentyPercentAccent1:
                    // The 20% and 40% variants switch the font to theme color 1. The fill tints
                    // are 0.7999816888943144 for 20%, 0.5999938962981048 for 40% and
                    // 0.3999755851924192 for 60%, so the tint falls as the percentage in the name
                    // rises.
                    CreateBuiltThemeFont(cs, ds, 1);
                    CreateBuiltThemePattern(cs, 4, 0.7999816888943144);
                    cs.SetInternalName("20% - Accent1");
                    return cs;
                case BuiltinStyleType.TwentyPercentAccent2:
                    CreateBuiltThemeFont(cs, ds, 1);
                    CreateBuiltThemePattern(cs, 5, 0.7999816888943144);
                    cs.SetInternalName("20% - Accent2");
                    return cs;
                case BuiltinStyleType.TwentyPercentAccent3:
                    CreateBuiltThemeFont(cs, ds, 1);
                    CreateBuiltThemePattern(cs, 6, 0.7999816888943144);
                    cs.SetInternalName("20% - Accent3");
                    return cs;
                case BuiltinStyleType.TwentyPercentAccent4:
                    CreateBuiltThemeFont(cs, ds, 1);
                    CreateBuiltThemePattern(cs, 7, 0.7999816888943144);
                    cs.SetInternalName("20% - Accent4");
                    return cs;
                case BuiltinStyleType.TwentyPercentAccent5:
                    CreateBuiltThemeFont(cs, ds, 1);
                    CreateBuiltThemePattern(cs, 8, 0.7999816888943144);
                    cs.SetInternalName("20% - Accent5");
                    return cs;
                case BuiltinStyleType.TwentyPercentAccent6:
                    CreateBuiltThemeFont(cs, ds, 1);
                    CreateBuiltThemePattern(cs, 9, 0.7999816888943144);
                    cs.SetInternalName("20% - Accent6");
                    return cs;
                case BuiltinStyleType.FortyPercentAccent1:
                    CreateBuiltThemeFont(cs, ds, 1);
                    CreateBuiltThemePattern(cs, 4, 0.5999938962981048);
                    cs.SetInternalName("40% - Accent1");
                    return cs;
                case BuiltinStyleType.FortyPercentAccent2:
                    CreateBuiltThemeFont(cs, ds, 1);
                    CreateBuiltThemePattern(cs, 5, 0.5999938962981048);
                    cs.SetInternalName("40% - Accent2");
                    return cs;
                case BuiltinStyleType.FortyPercentAccent3:
                    CreateBuiltThemeFont(cs, ds, 1);
                    CreateBuiltThemePattern(cs, 6, 0.5999938962981048);
                    cs.SetInternalName("40% - Accent3");
                    return cs;
                case BuiltinStyleType.FortyPercentAccent4:
                    CreateBuiltThemeFont(cs, ds, 1);
                    CreateBuiltThemePattern(cs, 7, 0.5999938962981048);
                    cs.SetInternalName("40% - Accent4");
                    return cs;
                case BuiltinStyleType.FortyPercentAccent5:
                    CreateBuiltThemeFont(cs, ds, 1);
                    CreateBuiltThemePattern(cs, 8, 0.5999938962981048);
                    cs.SetInternalName("40% - Accent5");
                    return cs;
                case BuiltinStyleType.FortyPercentAccent6:
                    CreateBuiltThemeFont(cs, ds, 1);
                    CreateBuiltThemePattern(cs, 9, 0.5999938962981048);
                    cs.SetInternalName("40% - Accent6");
                    return cs;
                case BuiltinStyleType.SixtyPercentAccent1:
                    // The 60% variants go back to theme font color 0, like the plain Accent
                    // styles, and differ from them only in the fill tint.
                    CreateBuiltThemeFont(cs, ds, 0);
                    CreateBuiltThemePattern(cs, 4, 0.3999755851924192);
                    cs.SetInternalName("60% - Accent1");
                    return cs;
                case BuiltinStyleType.SixtyPercentAccent2:
                    CreateBuiltThemeFont(cs, ds, 0);
                    CreateBuiltThemePattern(cs, 5, 0.3999755851924192);
                    cs.SetInternalName("60% - Accent2");
                    return cs;
                case BuiltinStyleType.SixtyPercentAccent3:
                    CreateBuiltThemeFont(cs, ds, 0);
                    CreateBuiltThemePattern(cs, 6, 0.3999755851924192);
                    cs.SetInternalName("60% - Accent3");
                    return cs;
                case BuiltinStyleType.SixtyPercentAccent4:
                    CreateBuiltThemeFont(cs, ds, 0);
                    CreateBuiltThemePattern(cs, 7, 0.3999755851924192);
                    cs.SetInternalName("60% - Accent4");
                    return cs;
                case BuiltinStyleType.SixtyPercentAccent5:
                    CreateBuiltThemeFont(cs, ds, 0);
                    CreateBuiltThemePattern(cs, 8, 0.3999755851924192);
                    cs.SetInternalName("60% - Accent5");
                    return cs;
                case BuiltinStyleType.SixtyPercentAccent6:
                    CreateBuiltThemeFont(cs, ds, 0);
                    CreateBuiltThemePattern(cs, 9, 0.3999755851924192);
                    cs.SetInternalName("60% - Accent6");
                    return cs;
                case BuiltinStyleType.Bad:
                    cs.SetInternalName("Bad");
                    cs.Font.SetInternalName(ds.Font.Name, true, ds.Font.SchemeType);
                    cs.Font.Size = ds.Font.Size;
                    // Bad, Good and Neutral share one shape: the default font name, scheme and
                    // size, an RGB font color, and a solid fill whose foreground RGB value is set
                    // through ForeInternalColor, marked by its own ForegroundColor flag.
                    cs.Font.InternalColor = new InternalColor(false, ColorType.RGB, 10223622);
                    cs.SetModified(StyleModifyFlag.FontColor);
                    cs.Pattern = BackgroundType.Solid;
                    cs.ForeInternalColor.SetInnerColor(ColorType.RGB, 16762830);
                    cs.SetModified(StyleModifyFlag.ForegroundColor);
                    return cs;
                case BuiltinStyleType.Good:
                    cs.SetInternalName("Good");
                    cs.Font.SetInternalName(ds.Font.Name, true, ds.Font.SchemeType);
                    cs.Font.Size = ds.Font.Size;
                    cs.Font.InternalColor = new InternalColor(false, ColorType.RGB, 24832);
                    cs.SetModified(StyleModifyFlag.FontColor);
                    cs.Pattern = BackgroundType.Solid;
                    cs.ForeInternalColor.SetInnerColor(ColorType.RGB, 13037518);
                    cs.SetModified(StyleModifyFlag.ForegroundColor);
                    return cs;
                case BuiltinStyleType.Neutral:
                    cs.SetInternalName("Neutral");
                    cs.Font.SetInternalName(ds.Font.Name, true, ds.Font.SchemeType);
                    cs.Font.Size = ds.Font.Size;
                    cs.Font.InternalColor = new InternalColor(false, ColorType.RGB, 10249472);
                    cs.SetModified(StyleModifyFlag.FontColor);
                    cs.Pattern = BackgroundType.Solid;
                    cs.ForeInternalColor.SetInnerColor(ColorType.RGB, 16771996);
                    cs.SetModified(StyleModifyFlag.ForegroundColor);
                    return cs;
                case BuiltinStyleType.Title:
                    cs.SetInternalName("Title");
                    // Title is the only branch that sets a fixed font name and the Major scheme
                    // instead of taking the name from ds; it also fixes size 18 and bold.
                    cs.Font.SetInternalName("Cambria", true, FontSchemeType.Major);
                    cs.Font.IsBold = true;
                    cs.Font.Size = 18;
                    cs.Font.Family = 2;
                    cs.Font.InternalColor = new InternalColor(false, ColorType.Theme, 3);
                    cs.SetModified(StyleModifyFlag.FontColor);
                    return cs;
                case BuiltinStyleType.Header1:
                    cs.SetInternalName("Header 1");
                    cs.Font.SetInternalName(ds.Font.Name, true, ds.Font.SchemeType);
                    cs.Font.IsBold = true;
                    cs.Font.Size = 15;
                    cs.Font.Family = 2;
                    cs.Font.InternalColor = new InternalColor(false, ColorType.Theme, 3);
                    cs.SetModified(StyleModifyFlag.FontColor);
                    // Headers 1 to 3 add a bottom border in theme color 4: thick for 1 and 2,
                    // medium for 3, with tints only on 2 and 3. Each marks BottomBorder modified,
                    // and Header 4 has no border.
                    cs.Borders[BorderType.BottomBorder].LineStyle = CellBorderType.Thick;
                    cs.Borders[BorderType.BottomBorder].InternalColor.SetInnerColor(ColorType.Theme, 4);
                    cs.SetModified(StyleModifyFlag.BottomBorder);
                    return cs;
                case BuiltinStyleType.Header2:
                    cs.SetInternalName("Header 2");
                    cs.Font.SetInternalName(ds.Font.Name, true, ds.Font.SchemeType);
                    cs.Font.IsBold = true;
                    cs.Font.Size = 13;
                    cs.Font.Family = 2;
                    cs.Font.InternalColor = new InternalColor(false, ColorType.Theme, 3);
                    cs.SetModified(StyleModifyFlag.FontColor);
                    cs.Borders[BorderType.BottomBorder].LineStyle = CellBorderType.Thick;
                    cs.Borders[BorderType.BottomBorder].InternalColor.SetInnerColor(ColorType.Theme, 4);
                    cs.Borders[BorderType.BottomBorder].InternalColor.Tint = 0.499984740745262;
                    cs.SetModified(StyleModifyFlag.BottomBorder);
                    return cs;
                case BuiltinStyleType.Header3:
                    cs.SetInternalName("Header 3");
                    cs.Font.SetInternalName(ds.Font.Name, true, ds.Font.SchemeType);
                    cs.Font.IsBold = true;
                    cs.Font.Size = 11;
                    cs.Font.Family = 2;
                    cs.Font.InternalColor = new InternalColor(false, ColorType.Theme, 3);
                    cs.SetModified(StyleModifyFlag.FontColor);
                    cs.Borders[BorderType.BottomBorder].LineStyle = CellBorderType.Medium;
                    cs.Borders[BorderType.BottomBorder].InternalColor.SetInnerColor(ColorType.Theme, 4);
                    cs.Borders[BorderType.BottomBorder].InternalColor.Tint = 0.3999755851924192;
                    cs.SetModified(StyleModifyFlag.BottomBorder);
                    return cs;
                case BuiltinStyleType.Header4:
                    cs.SetInternalName("Header 4");
                    cs.Font.SetInternalName(ds.Font.Name, true, ds.Font.SchemeType);
                    cs.Font.IsBold = true;
                    cs.Font.Size = ds.Font.Size;
                    cs.Font.Family = 2;
                    cs.Font.InternalColor = new InternalColor(false, ColorType.Theme, 3);
                    cs.SetModified(StyleModifyFlag.FontColor);
                    return cs;
                case BuiltinStyleType.Total:
                    cs.SetInternalName("Total");
                    cs.Font.SetInternalName(ds.Font.Name, true, ds.Font.SchemeType);
                    cs.Font.IsBold = true;
                    cs.Font.Size = ds.Font.Size;
                    cs.Font.Family = 2;
                    cs.Font.InternalColor = new InternalColor(false, ColorType.Theme, 3);
                    cs.SetModified(StyleModifyFlag.FontColor);
                    // Total is the one style with two borders, a double bottom and a thin top,
                    // both in theme color 4, and each is marked modified by its own flag.
                    cs.Borders[BorderType.BottomBorder].LineStyle = CellBorderType.Double;
                    cs.Borders[BorderType.BottomBorder].InternalColor.SetInnerColor(ColorType.Theme, 4);
                    cs.SetModified(StyleModifyFlag.BottomBorder);
                    cs.Borders[BorderType.TopBorder].LineStyle = CellBorderType.Thin;
                    cs.Borders[BorderType.TopBorder].InternalColor.SetInnerColor(ColorType.Theme, 4);
                    cs.SetModified(StyleModifyFlag.TopBorder);
                    return cs;
                case BuiltinStyleType.Input:
                    cs.SetInternalName("Input");
                    cs.Font.IsBold = true;
                    // Input, Output, Note, Warning Text, Calculation, Check Cell, Linked Cell and
                    // Explanatory Text set the Minor scheme explicitly instead of using
                    // ds.Font.SchemeType. They still take ds's font name and size.
                    cs.Font.SetInternalName(ds.Font.Name, true, FontSchemeType.Minor);
                    cs.Font.Size = ds.Font.Size;
                    cs.Font.Family = 2;
                    cs.Font.InternalColor = new InternalColor(false, ColorType.RGB, 4145014);
                    cs.SetModified(StyleModifyFlag.FontColor);
                    cs.Pattern = BackgroundType.Solid;
                    cs.ForeInternalColor.SetInnerColor(ColorType.RGB, 16764057);
                    cs.SetModified(StyleModifyFlag.ForegroundColor);
                    // All four sides get the same thin RGB border. Output, Note and Calculation
                    // repeat this with their own colors, and Check Cell does the same with double
                    // lines.
                    cs.Borders[BorderType.LeftBorder].LineStyle = CellBorderType.Thin;
                    cs.Borders[BorderType.LeftBorder].InternalColor.SetInnerColor(ColorType.RGB, 8355711);
                    cs.Borders[BorderType.TopBorder].LineStyle = CellBorderType.Thin;
                    cs.Borders[BorderType.TopBorder].InternalColor.SetInnerColor(ColorType.RGB, 8355711);
                    cs.Borders[BorderType.RightBorder].LineStyle = CellBorderType.Thin;
                    cs.Borders[BorderType.RightBorder].InternalColor.SetInnerColor(ColorType.RGB, 8355711);
                    cs.Borders[BorderType.BottomBorder].LineStyle = CellBorderType.Thin;
                    cs.Borders[BorderType.BottomBorder].InternalColor.SetInnerColor(ColorType.RGB, 8355711);
                    return cs;
                case BuiltinStyleType.Output:
                    cs.SetInternalName("Output");
                    cs.Font.IsBold = true;
                    cs.Font.SetInternalName(ds.Font.Name, true, FontSchemeType.Minor);
                    cs.Font.Size = ds.Font.Size;
                    cs.Font.Family = 2;
                    cs.Font.InternalColor = new InternalColor(false, ColorType.RGB, 4144959);
                    cs.SetModified(StyleModifyFlag.FontColor);
                    cs.Pattern = BackgroundType.Solid;
                    cs.ForeInternalColor.SetInnerColor(ColorType.RGB, 15921906);
                    cs.SetModified(StyleModifyFlag.ForegroundColor);
                    cs.Borders[BorderType.LeftBorder].LineStyle = CellBorderType.Thin;
                    cs.Borders[BorderType.LeftBorder].InternalColor.SetInnerColor(ColorType.RGB, 4144959);
                    cs.Borders[BorderType.TopBorder].LineStyle = CellBorderType.Thin;
                    cs.Borders[BorderType.TopBorder].InternalColor.SetInnerColor(ColorType.RGB, 4144959);
                    cs.Borders[BorderType.RightBorder].LineStyle = CellBorderType.Thin;
                    cs.Borders[BorderType.RightBorder].InternalColor.SetInnerColor(ColorType.RGB, 4144959);
                    cs.Borders[BorderType.BottomBorder].LineStyle = CellBorderType.Thin;
                    cs.Borders[BorderType.BottomBorder].InternalColor.SetInnerColor(ColorType.RGB, 4144959);
                    return cs;
                case BuiltinStyleType.Note:
                    cs.SetInternalName("Note");
                    cs.Font.SetInternalName(ds.Font.Name, true, FontSchemeType.Minor);
                    cs.Font.Size = ds.Font.Size;
                    cs.Font.Family = 2;
                    // Note's font color is theme index 1, while its fill and borders are RGB
                    // values.
                    cs.Font.InternalColor = new InternalColor(false, ColorType.Theme, 1);
                    cs.SetModified(StyleModifyFlag.FontColor);
                    cs.Pattern = BackgroundType.Solid;
                    cs.ForeInternalColor.SetInnerColor(ColorType.RGB, 16777164);
                    cs.SetModified(StyleModifyFlag.ForegroundColor);
                    cs.Borders[BorderType.LeftBorder].LineStyle = CellBorderType.Thin;
                    cs.Borders[BorderType.LeftBorder].InternalColor.SetInnerColor(ColorType.RGB, 11711154);
                    cs.Borders[BorderType.TopBorder].LineStyle = CellBorderType.Thin;
                    cs.Borders[BorderType.TopBorder].InternalColor.SetInnerColor(ColorType.RGB, 11711154);
                    cs.Borders[BorderType.RightBorder].LineStyle = CellBorderType.Thin;
                    cs.Borders[BorderType.RightBorder].InternalColor.SetInnerColor(ColorType.RGB, 11711154);
                    cs.Borders[BorderType.BottomBorder].LineStyle = CellBorderType.Thin;
                    cs.Borders[BorderType.BottomBorder].InternalColor.SetInnerColor(ColorType.RGB, 11711154);
                    return cs;
                case BuiltinStyleType.WarningText:
                    cs.SetInternalName("Warning Text");
                    cs.Font.SetInternalName(ds.Font.Name, true, FontSchemeType.Minor);
                    cs.Font.Size = ds.Font.Size;
                    cs.Font.Family = 2;
                    // Warning Text changes only the font color, which is the ARGB value of
                    // System.Drawing.Color.Red; it has no fill or border.
                    cs.Font.InternalColor = new InternalColor(false, ColorType.RGB, System.Drawing.Color.Red.ToArgb());
                    cs.SetModified(StyleModifyFlag.FontColor);
                    return cs;
                case BuiltinStyleType.Calculation:
                    cs.SetInternalName("Calculation");
                    cs.Font.IsBold = true;
                    cs.Font.SetInternalName(ds.Font.Name, true, FontSchemeType.Minor);
                    cs.Font.Size = ds.Font.Size;
                    cs.Font.Family = 2;
                    cs.Font.InternalColor = new InternalColor(false, ColorType.RGB, 16416000);
                    cs.SetModified(StyleModifyFlag.FontColor);
                    cs.Pattern = BackgroundType.Solid;
                    cs.ForeInternalColor.SetInnerColor(ColorType.RGB, 15921906);
                    cs.SetModified(StyleModifyFlag.ForegroundColor);
                    cs.Borders[BorderType.LeftBorder].LineStyle = CellBorderType.Thin;
                    cs.Borders[BorderType.LeftBorder].InternalColor.SetInnerColor(ColorType.RGB, 4144959);
                    cs.Borders[BorderType.TopBorder].LineStyle = CellBorderType.Thin;
                    cs.Borders[BorderType.TopBorder].InternalColor.SetInnerColor(ColorType.RGB, 4144959);
                    cs.Borders[BorderType.RightBorder].LineStyle = CellBorderType.Thin;
                    cs.Borders[BorderType.RightBorder].InternalColor.SetInnerColor(ColorType.RGB, 4144959);
                    cs.Borders[BorderType.BottomBorder].LineStyle = CellBorderType.Thin;
                    cs.Borders[BorderType.BottomBorder].InternalColor.SetInnerColor(ColorType.RGB, 4144959);
                    return cs;
                case BuiltinStyleType.CheckCell:
                    cs.SetInternalName("Check Cell");
                    cs.Font.IsBold = true;
                    cs.Font.SetInternalName(ds.Font.Name, true, FontSchemeType.Minor);
                    cs.Font.Size = ds.Font.Size;
                    cs.Font.Family = 2;
                    // Check Cell uses theme font color 0 and double lines on all four sides.
                    cs.Font.InternalColor = new InternalColor(false, ColorType.Theme, 0);
                    cs.SetModified(StyleModifyFlag.FontColor);
                    cs.Pattern = BackgroundType.Solid;
                    cs.ForeInternalColor.SetInnerColor(ColorType.RGB, 10855845);
                    cs.SetModified(StyleModifyFlag.ForegroundColor);
                    cs.Borders[BorderType.LeftBorder].LineStyle = CellBorderType.Double;
                    cs.Borders[BorderType.LeftBorder].InternalColor.SetInnerColor(ColorType.RGB, 4144959);
                    cs.Borders[BorderType.TopBorder].LineStyle = CellBorderType.Double;
                    cs.Borders[BorderType.TopBorder].InternalColor.SetInnerColor(ColorType.RGB, 4144959);
                    cs.Borders[BorderType.RightBorder].LineStyle = CellBorderType.Double;
                    cs.Borders[BorderType.RightBorder].InternalColor.SetInnerColor(ColorType.RGB, 4144959);
                    cs.Borders[BorderType.BottomBorder].LineStyle = CellBorderType.Double;
                    cs.Borders[BorderType.BottomBorder].InternalColor.SetInnerColor(ColorType.RGB, 4144959);
                    return cs;
                case BuiltinStyleType.LinkedCell:
                    cs.SetInternalName("Linked Cell");
                    cs.Font.SetInternalName(ds.Font.Name, true, FontSchemeType.Minor);
                    cs.Font.Size = ds.Font.Size;
                    cs.Font.Family = 2;
                    cs.Font.InternalColor = new InternalColor(false, ColorType.RGB, 16416000);
                    cs.SetModified(StyleModifyFlag.FontColor);
                    // Linked Cell's only border is a double bottom line, and like Header 1 it
                    // marks BottomBorder modified.
                    cs.Borders[BorderType.BottomBorder].LineStyle = CellBorderType.Double;
                    cs.Borders[BorderType.BottomBorder].InternalColor.SetInnerColor(ColorType.RGB, 16744449);
                    cs.SetModified(StyleModifyFlag.BottomBorder);
                    return cs;
                case BuiltinStyleType.ExplanatoryText:
                    cs.SetInternalName("Explanatory Text");
                    // Explanatory Text is the only built-in style here that is set to italic.
                    cs.Font.IsItalic = true;
                    cs.Font.SetInternalName(ds.Font.Name, true, FontSchemeType.Minor);
                    cs.Font.Size = ds.Font.Size;
                    cs.Font.Family = 2;
                    cs.Font.InternalColor = new InternalColor(false, ColorType.RGB, 8355711);
                    cs.SetModified(StyleModifyFlag.FontColor);
                    return cs;
                default:
                    // Any type without a case above returns null instead of a style.
                    return null;
            }
        }
        /// <summary>
        /// Gives style a solid fill whose foreground is theme color themeColor at the given tint,
        /// and marks ForegroundColor modified. The tint is written after the theme color is set on
        /// the same ForeInternalColor. CreateBuiltInStyle calls it with theme colors 4 to 9.
        /// </summary>
        internal static void CreateBuiltThemePattern(Style style, int themeColor, double tint)
        {
            style.Pattern = BackgroundType.Solid;
            style.SetModified(StyleModifyFlag.ForegroundColor);
            style.ForeInternalColor.SetInnerColor(ColorType.Theme, themeColor);
            style.ForeInternalColor.Tint = tint;
        }
        /// <summary>
        /// Copies size, name and family from the default style's font, forces the Minor scheme,
        /// sets a theme font color and marks FontColor modified. CreateBuiltInStyle calls it with 0
        /// for the Accent and 60% styles and 1 for the 20% and 40% ones. The family here comes from
        /// the default font, whereas most other branches fix it at 2.
        /// </summary>
        internal static void CreateBuiltThemeFont(Style style, Style defaultStyle, int themeColor)
        {
            style.Font.Size = defaultStyle.Font.Size;
            style.Font.SetInternalName(defaultStyle.Font.Name, true, FontSchemeType.Minor);
            style.Font.Family = defaultStyle.Font.Family;
            style.Font.InternalColor = new InternalColor(false, ColorType.Theme, themeColor);
            style.SetModified(StyleModifyFlag.FontColor);
        }
    }
}
