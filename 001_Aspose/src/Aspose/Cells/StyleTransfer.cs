/*
 * Copies and compares cell styles within and between workbooks, and builds the built-in named
 * styles. Most helpers move property groups (borders, font, alignment, number format, fill,
 * protection) from a source Style or Font to a destination. Each helper decides what to copy from
 * one of three things: the source's modified flags, a StyleFlag selection, or the groups the
 * destination still lacks. Border helpers find sides that differ or add border-only styles, and
 * copying modified borders can mirror a side onto the adjacent cell. Two scans classify format
 * strings, and two switch lookups map small integers to StringTable names and back. Every member
 * is static.
 */
using System;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;

namespace Aspose.Cells
{
	/// <summary>
	/// Holder for static helpers with no instance state; each method works only on its arguments
	/// and on the workbook objects reachable from them.
	/// </summary>
	internal sealed class StyleTransfer
	{
        /// <summary>
        /// Regex that IsDateTimeFormat runs, with RegexOptions.IgnoreCase, over a format string
        /// after quoted text and escaped characters are removed. It matches wherever one to three
        /// 'y' characters appear, so a single 'y' or 'Y' is enough: "mm/dd/YY" matches and "0.00"
        /// does not.
        /// </summary>
        internal static readonly string FormulaPattern = "[y]{1,3}";

        /// <summary>
        /// Merges style definitions from input into dest in two passes. The first pass copies every
        /// named style of input's style table over the dest style of the same name, creating one
        /// when dest has none. The second pass walks dest's own table afterwards, so it also sees
        /// the styles just copied. For each unnamed style there with a parent index in range,
        /// FillMissingStyleProperties supplies the property groups that the style has not applied
        /// itself.
        /// </summary>
        internal static void CopyStylesBetweenWorkbooks(Workbook input, Workbook dest)
        {
            StyleTable styles = input.Worksheets.GetStyleTable();
            // GetCount is read again on every iteration, and entries whose Name is null are passed
            // over, so only named styles are transferred; an empty but non-null name still goes
            // through.
            for (int i = 0; i < styles.GetCount(); i++)
            {
                Style namedStyle = styles.GetStyle(i);
                if (namedStyle.Name != null)
                {
                    // When GetNamedStyle finds a style of that name, that dest style is
                    // overwritten in place, so merging the same input twice does not create a
                    // second style for a name.
                    Style temp = dest.GetNamedStyle(namedStyle.Name);
                    if (temp == null)
                    {
                        temp = dest.CreateStyle();
                    }
                    // Name is assigned after Copy, so the dest style ends up with the source name
                    // whatever Copy does with the Name property.
                    temp.Copy(namedStyle);
                    temp.Name = namedStyle.Name;
                }
            }
            // This pass reads dest's table, not input's, and starts only after every named style
            // has been transferred, so a parent copied in the first pass is already filled in when
            // styles that point to it borrow from it.
            StyleTable wmStyles = dest.Worksheets.GetStyleTable();
            for (int i = 0; i < wmStyles.GetCount(); i++)
            {
                // Only styles with a null or empty name are filled from a parent here; a named
                // style is never changed in this pass.
                Style namedStyle = wmStyles.GetStyle(i);
                // The parent index must lie within the table before GetStyle is called for it.
                if (namedStyle != null && string.IsNullOrEmpty(namedStyle.Name) && namedStyle.ParentIndex >= 0 && namedStyle.ParentIndex < wmStyles.GetCount())
                {
                    Style parent = wmStyles.GetStyle(namedStyle.ParentIndex);
                    if (parent != null)
                    {
                        // The parent is the source and the unnamed style the destination, so
                        // groups the unnamed style already applies are left as they are.
                        FillMissingStyleProperties(parent, namedStyle);
                    }
                }
            }
        }
        /// <summary>
        /// Check border
        /// </summary>
        internal static Style ClearRedundantBorders(Style style, Style parentStyle)
        {
            // Returns null when the two arguments compare equal with ==. Otherwise it checks the
            // four side borders: top, bottom, left and right, but not the diagonals. A side
            // qualifies when its modified flag is set on style and IsBorderRedundant reports it as
            // not matching parentStyle. For each qualifying side, the line style is set to None on
            // a new Style copied from style. That Style is created only on the first qualifying
            // side, so the result is null when no side qualifies.
            if (style == parentStyle)
            {
                return null;
            }
            Style nstyle = null;
            BorderType[] borderTypes = { BorderType.TopBorder, BorderType.BottomBorder, BorderType.LeftBorder, BorderType.RightBorder };
            foreach (BorderType type in borderTypes)
            {
                // A side that style never marked modified is passed over, even when it differs
                // from the parent.
                if (style.IsModified(type))
                {
                    if (!IsBorderRedundant(style, parentStyle, type))
                    {
                        if (nstyle == null)
                        {
                            // The new Style uses style's own worksheet collection and is filled by
                            // CopyFrom before any side is altered, so the sides that are not
                            // cleared keep the values copied from style.
                            nstyle = new Style(style.GetWorksheets());
                            nstyle.CopyFrom(style, null);
                        }
                        // Only the line style is reset; the side's color and other fields keep
                        // what CopyFrom put there.
                        nstyle.Borders[type].LineStyle = CellBorderType.None;
                    }
                }
            }
            return nstyle;
        }
        /// <summary>
        /// 检查指定边框
        /// </summary>
        internal static bool IsBorderRedundant(Style style, Style parentStyle, BorderType type)
        {
            // Either style may be null, and so may the Border returned for the type. Both borders
            // missing gives true. If only the child's is missing, the result is true when the
            // parent's line style is None. If only the parent's is missing, the result is true
            // when the child's line style is None. With both present, IsSameBorder decides. So a
            // missing border counts the same as one with no line: child None against an absent
            // parent yields true, while child Thin against an absent parent yields false.
            Border sb = style == null ? (null) : style.Borders.Get(type);
            Border nb = parentStyle == null ? (null) : parentStyle.Borders.Get(type);
            if (sb == null)
            {
                if (nb == null)
                {
                    return true;
                }
                else
                {
                    return nb.LineStyle == CellBorderType.None;
                }
            }
            else
            {
                if (nb == null)
                {
                    return sb.LineStyle == CellBorderType.None;
                }
                // Both borders exist here, so the comparison of all their fields is left to
                // Border.IsSameBorder.
                return sb.IsSameBorder(nb);
            }
        }
        /// <summary>
        /// Gets corresponding style index which its borders should be added.
        /// </summary>
        internal static int GetOrAddStyleIndex(WorksheetCollection sheets, Hashtable addedStyles, int index)
        {
            // Maps a style index to the index of a style in the same table that carries only the
            // original's borders, adding that style on first demand. Index 15, or any index at or
            // below zero, returns 15 without touching the table, and so does a style without
            // borders. addedStyles is the caller's cache from original index to added index. A
            // first call with 20 adds a border-only style and stores 20 → new index. A second call
            // with 20 returns that stored value without adding again.
            if (index <= 0 || index == 15)
            {
                return 15;
            }
            // The cache is read before the table is touched, which also keeps the later
            // Hashtable.Add from meeting a key that is already present, since Add rejects
            // duplicate keys.
            object o = addedStyles[index];
            if (o != null)
            {
                return (int)o;
            }
            // The index is only checked at the low end, so it must name an existing entry of the
            // table.
            Style style = sheets.GetStyleTable().GetStyle(index);
            if (style.HasBorders)
            {
                // The fresh Style on the same collection receives only border sides, so the
                // original's font, fill, alignment and number format are not carried into it.
                Style nStyle = new Style(sheets);
                // Null slots in the border data are skipped; each present border gives its line
                // style and color to the side that GetBorderType names.
                foreach (Border border in style.Borders.Data)
                {
                    if (border != null)
                    {
                        nStyle.Borders[border.GetBorderType()].LineStyle = border.LineStyle;
                        nStyle.Borders[border.GetBorderType()].InternalColor = border.InternalColor;
                    }
                }
                // The new style goes into the same table that supplied the original, so the
                // returned index refers to that table.
                int styleIndex = sheets.GetStyleTable().AddStyle(nStyle);
                addedStyles.Add(index, styleIndex);
                return styleIndex;
            }
            // A style without borders is not cached, so every later call for it repeats the table
            // lookup and the HasBorders test.
            return 15;
        }
        /// <summary>
        /// Checks if the format is a custom datetime format.
        /// </summary>
        internal static bool IsDateTimeFormat(String formatString)
        {
            // Returns true when the format string, once quoted sections and escaped characters are
            // stripped, still contains a 'y' or 'Y' as matched by FormulaPattern. Literal text is
            // removed first, so a 'y' inside quotes or after a backslash does not count. For
            // example, "\"yes\"0" reduces to "0" and gives false, while "d-mmm-yy" keeps its y's
            // and gives true. formatString must not be null, since its Length is read first.
            int len = formatString.Length;
            StringBuilder sb = new StringBuilder(len);
            //Clear "string", case-sensitive, such as: "ss","SS".
            //Clear letters with '\','_' or '*' behind, such as: \s, _s, *s.
            for (int i = 0; i < len; i++)
            {
                switch (formatString[i])
                {
                    // Double-quoted text is skipped up to its closing quote, and an unclosed quote
                    // consumes the rest of the string. The outer loop's i++ then steps past the
                    // closing quote itself.
                    case '\"':
                        for (i = i + 1; i < len; i++)
                        {
                            if (formatString[i] == '\"')
                            {
                                break;
                            }
                        }
                        break;
                    // Single-quoted text is skipped the same way as double-quoted text, including
                    // when the closing quote is missing.
                    case '\'':
                        for (i = i + 1; i < len; i++)
                        {
                            if (formatString[i] == '\'')
                            {
                                break;
                            }
                        }
                        break;
                    // The marker and the character after it are both dropped: ++i here plus the
                    // loop's i++ moves two positions. A marker in the last position simply ends
                    // the loop.
                    case '\\':
                        ++i;
                        break;
                    case '*':
                        ++i;
                        break;
                    case '_':
                        ++i;
                        break;
                    // Every other character, including digits and separators, is kept in its order
                    // for the pattern test.
                    default:
                        sb.Append(formatString[i]);
                        break;
                }
            }
            // Regex.IsMatch searches the whole stripped text, so a match anywhere is enough, and
            // IgnoreCase makes "YY" count the same as "yy".
            return Regex.IsMatch(sb.ToString(), FormulaPattern, RegexOptions.IgnoreCase);
        }
        /// <summary>
        /// Decides whether a format string is a date-time format. With a worksheet collection, it
        /// asks the owning workbook's format parser and compares the result with
        /// FormatFlags.DateTime. With sheets null, it falls back to the local letter scan in
        /// IsDateTimeFormat.
        /// </summary>
        internal static bool IsFormatSupported(WorksheetCollection sheets, string formatString)
        {
            if (sheets == null)
            {
                return IsDateTimeFormat(formatString);
            }
            return sheets.GetWorkbook().Settings.GetFormatParser().QueryFormatType(formatString) == FormatFlags.DateTime;
        }

        /// <summary>
        /// Check if a cell value is a validated text
        /// </summary>
        internal static bool IsValidTextFormat(String str)
        {
            // Returns false only when a section containing '@' also holds other characters outside
            // quotes, brackets and escapes; sections are split at ';' and judged one by one. Null,
            // empty, longer-than-255 strings and strings with no '@' are accepted at once. For
            // example, "@" and "0;@" give true, and "@\" kg\"" gives true because the quoted text
            // is skipped. "0@" and "@ " give false, because the digit or the space counts as text
            // next to '@'.
            if (string.IsNullOrEmpty(str) || str.Length > 255 || str.IndexOf('@') == -1)
            {
                return true;
            }
            int i;
            char ch;
            // tlen counts ordinary characters in the current section and hasStr records whether
            // the section holds '@'; both are reset at each ';'.
            int tlen = 0;
            char[] cs = str.ToCharArray();
            bool hasStr = false;
            int count = cs.Length;
            for (i = 0; i < count; i++)
            {
                ch = cs[i];
                switch (ch)
                {
                    case '\"':
                    case '\'':
                    case '[':
                        // '[' is closed by ']', so a bracketed block runs to its closing bracket
                        // or to the end.
                        char ch1 = cs[i] == '[' ? ']' : cs[i];
                        // An unclosed quote or bracket consumes the rest of the string, and the
                        // loop's i++ passes over the closing character itself.
                        for (i = i + 1; i < count; i++)
                        {
                            if (cs[i] == ch1)
                            {
                                break;
                            }
                        }
                        break;
                    case '*':
                    case '\\':
                    case '_':
                        // The marker and the single character after it are left out of tlen, since
                        // together with the loop increment this moves two positions.
                        i = i + 1;
                        break;
                    case ';':
                        // A section is judged when its ';' is reached, and one failing section
                        // returns false at once without reading further.
                        if (hasStr && tlen > 0)
                        {
                            return false;
                        }
                        else
                        {
                            hasStr = false;
                            tlen = 0;
                        }
                        break;
                    case '@':
                        hasStr = true;
                        break;
                    // Any other character counts toward tlen, spaces and digits included.
                    default:
                        tlen = tlen + 1;
                        break;
                }
            }
            // The final section has no trailing ';', so it is judged here after the loop.
            if (hasStr && tlen > 0)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Copies to dest only the properties whose modified flag is set on src, and only within
        /// groups whose Applied flag is set on src; everything else on dest stays as it was. A
        /// border side is copied only when it also differs from dest's side. When query is true, a
        /// copied top, bottom, left or right side is also written onto the facing side of the
        /// adjacent cell, such as the bottom of the cell above for a top border. cells, row and
        /// column are read only on that path.
        /// </summary>
        internal static void CopyModifiedStyle(Style src, Style dest, bool query, Cells cells, int row, int column)
        {
            // Each property is gated twice: its group must be applied on src and the property must
            // carry its own modified flag, so an applied group with nothing modified copies
            // nothing.
            if (src.IsAlignmentApplied)
            {
                if (src.IsModified(StyleModifyFlag.HorizontalAlignment))
                {
                    dest.HorizontalAlignment = src.HorizontalAlignment;
                }
                if (src.IsModified(StyleModifyFlag.VerticalAlignment))
                {
                    dest.VerticalAlignment = src.VerticalAlignment;
                }
                if (src.IsModified(StyleModifyFlag.Indent))
                {
                    dest.IndentLevel = src.IndentLevel;
                }
                if (src.IsModified(StyleModifyFlag.WrapText))
                {
                    dest.IsTextWrapped = src.IsTextWrapped;
                }
                if (src.IsModified(StyleModifyFlag.ShrinkToFit))
                {
                    dest.ShrinkToFit = src.ShrinkToFit;
                }
                if (src.IsModified(StyleModifyFlag.Rotation))
                {
                    dest.RotationAngle = src.RotationAngle;
                }
                if (src.IsModified(StyleModifyFlag.TextDirection))
                {
                    dest.TextDirection = src.TextDirection;
                }
            }
            // Font properties go one by one onto dest's existing Font object, so dest's other font
            // attributes stay unchanged.
            if (src.IsFontApplied)
            {
                if (src.IsModified(StyleModifyFlag.FontName))
                {
                    dest.Font.Name = src.Font.Name;
                }
                // The modified flag is set on the dest Style itself, not on its Font, before the
                // color fields are copied with CopyColor.
                if (src.IsModified(StyleModifyFlag.FontColor))
                {
                    dest.Modified(StyleModifyFlag.FontColor);
                    dest.Font.CopyColor(src.Font);
                }
                if (src.IsModified(StyleModifyFlag.FontCharset))
                {
                    dest.Font.Charset = src.Font.Charset;
                }
                if (src.IsModified(StyleModifyFlag.FontFamily))
                {
                    dest.Font.SetFontFamily(src.Font.GetFontFamily());
                }
                if (src.IsModified(StyleModifyFlag.FontItalic))
                {
                    dest.Font.IsItalic = src.Font.IsItalic;
                }
                // One flag covers both script settings, so subscript and superscript are copied
                // together.
                if (src.IsModified(StyleModifyFlag.FontScript))
                {
                    dest.Font.IsSubscript = src.Font.IsSubscript;
                    dest.Font.IsSuperscript = src.Font.IsSuperscript;
                }
                // Size moves through DoubleSize here, as in every other font copy helper in this
                // class; only CreateBuiltinStyle assigns Font.Size.
                if (src.IsModified(StyleModifyFlag.FontSize))
                {
                    dest.Font.DoubleSize = src.Font.DoubleSize;
                }
                if (src.IsModified(StyleModifyFlag.FontStrike))
                {
                    dest.Font.IsStrikeout = src.Font.IsStrikeout;
                }
                if (src.IsModified(StyleModifyFlag.FontUnderline))
                {
                    dest.Font.Underline = src.Font.Underline;
                }
                if (src.IsModified(StyleModifyFlag.FontWeight))
                {
                    dest.Font.SetFontWeight(src.Font.GetFontWeight());
                }
            }
            // The four side borders share one pattern, and only they mirror onto a neighbour; the
            // two diagonals are copied without either.
            if (src.IsBorderApplied)
            {
                // The IsSameBorder test skips both the copy and the neighbour update when dest
                // already has the same top border.
                if (src.IsModified(StyleModifyFlag.TopBorder) && !src.Borders[BorderType.TopBorder].IsSameBorder(dest.Borders[BorderType.TopBorder]))
                {
                    dest.Borders.CopyBorder(src.Borders, BorderType.TopBorder);
                    // row > 0 keeps row - 1 in range, so a cell in row 0 mirrors nothing upward.
                    if (row > 0 && query)
                    {
                        Cell linkCell = cells.CheckCell(row - 1, column);
                        // Nothing is mirrored when CheckCell yields null, and a neighbour without
                        // its own style is left alone rather than being given one.
                        if (linkCell != null && linkCell.HasCustomStyle)
                        {
                            // The neighbour's style is fetched, its bottom side edited, and the
                            // result stored back on that cell with SetCellStyle.
                            Style st1 = linkCell.GetCellStyle();
                            Border b1 = src.Borders[BorderType.TopBorder];
                            st1.Borders[BorderType.BottomBorder].LineStyle = b1.LineStyle;
                            // The color is copied only for a visible line; when the new line style
                            // is None, the neighbour keeps its previous border color alongside the
                            // cleared line.
                            if (b1.LineStyle != CellBorderType.None)
                            {
                                st1.Borders[BorderType.BottomBorder].InternalColor.CopyFields(b1.InternalColor);
                            }
                            linkCell.SetCellStyle(st1);
                        }
                    }
                }
                if (src.IsModified(StyleModifyFlag.BottomBorder) && !src.Borders[BorderType.BottomBorder].IsSameBorder(dest.Borders[BorderType.BottomBorder]))
                {
                    dest.Borders.CopyBorder(src.Borders, BorderType.BottomBorder);
                    // row < 1048575 keeps row + 1 at or below 1048575, so a cell in that row
                    // mirrors nothing downward.
                    if (row < 1048575 && query)
                    {
                        Cell linkCell = cells.CheckCell(row + 1, column);
                        if (linkCell != null && linkCell.HasCustomStyle)
                        {
                            Style st1 = linkCell.GetCellStyle();
                            Border b1 = src.Borders[BorderType.BottomBorder];
                            st1.Borders[BorderType.TopBorder].LineStyle = b1.LineStyle;
                            if (b1.LineStyle != CellBorderType.None)
                            {
                                st1.Borders[BorderType.TopBorder].InternalColor.CopyFields(b1.InternalColor);
                            }
                            linkCell.SetCellStyle(st1);
                        }

                    }
                }
                if (src.IsModified(StyleModifyFlag.LeftBorder) && !src.Borders[BorderType.LeftBorder].IsSameBorder(dest.Borders[BorderType.LeftBorder]))
                {
                    dest.Borders.CopyBorder(src.Borders, BorderType.LeftBorder);
                    // The left edge is mirrored onto the right side of the cell in column - 1;
                    // column 0 has no such neighbour.
                    if (column > 0 && query)
                    {
                        Cell linkCell = cells.CheckCell(row, column - 1);
                        if (linkCell != null && linkCell.HasCustomStyle)
                        {
                            Style st1 = linkCell.GetCellStyle();
                            Border b1 = src.Borders[BorderType.LeftBorder];
                            st1.Borders[BorderType.RightBorder].LineStyle = b1.LineStyle;
                            if (b1.LineStyle != CellBorderType.None)
                            {
                                st1.Borders[BorderType.RightBorder].InternalColor.CopyFields(b1.InternalColor);
                            }
                            linkCell.SetCellStyle(st1);
                        }
                    }
                }
                if (src.IsModified(StyleModifyFlag.RightBorder) && !src.Borders[BorderType.RightBorder].IsSameBorder(dest.Borders[BorderType.RightBorder]))
                {
                    dest.Borders.CopyBorder(src.Borders, BorderType.RightBorder);
                    // column < 16383 keeps column + 1 at or below 16383.
                    if (column < 16383 && query)
                    {
                        Cell linkCell = cells.CheckCell(row, column + 1);
                        if (linkCell != null && linkCell.HasCustomStyle)
                        {
                            Style st1 = linkCell.GetCellStyle();
                            Border b1 = src.Borders[BorderType.RightBorder];
                            st1.Borders[BorderType.LeftBorder].LineStyle = b1.LineStyle;
                            if (b1.LineStyle != CellBorderType.None)
                            {
                                st1.Borders[BorderType.LeftBorder].InternalColor.CopyFields(b1.InternalColor);
                            }
                            linkCell.SetCellStyle(st1);
                        }
                    }
                }
                // Diagonal sides are copied whenever they are modified, without the sameness test
                // that the four sides use.
                if (src.IsModified(StyleModifyFlag.DiagonalUpBorder))
                {
                    dest.Borders.CopyBorder(src.Borders, BorderType.DiagonalUp);
                }
                if (src.IsModified(StyleModifyFlag.DiagonalDownBorder))
                {
                    dest.Borders.CopyBorder(src.Borders, BorderType.DiagonalDown);
                }
            }
            // The number format is copied as its original code together with its culture key, not
            // as a built-in number id.
            if (src.IsNumberFormatApplied)
            {
                if (src.IsModified(StyleModifyFlag.NumberFormat))
                {
                    // dest.IsDateTime is read only after SetNumberFormat has run, so the argument
                    // passed to CopyNumberFormat reflects dest with the new code already set;
                    // reversing the two calls would change that argument.
                    dest.SetNumberFormat(src.OriginalNumberFormatCode(), src.OriginalCultureNameKey());
                    dest.CopyNumberFormat(dest.IsDateTime);
                }
            }
            if (src.IsFillApplied)
            {
                // Fill is marked applied on dest as soon as src has fill applied, even when none
                // of the three fill properties below is marked modified.
                dest.IsFillApplied = true;
                if (src.IsModified(StyleModifyFlag.Pattern))
                {
                    dest.Pattern = src.Pattern;
                }
                if (src.IsModified(StyleModifyFlag.ForegroundColor))
                {
                    // The color fields are copied into dest's existing color object, and the
                    // modified flag is then set explicitly.
                    dest.InternalForegroundColor.CopyFields(src.InternalForegroundColor);
                    dest.Modified(StyleModifyFlag.ForegroundColor);
                }
                if (src.IsModified(StyleModifyFlag.BackgroundColor))
                {
                    dest.InternalBackgroundColor.CopyFields(src.InternalBackgroundColor);
                    dest.Modified(StyleModifyFlag.BackgroundColor);
                }
            }
            // Protection is copied by a different rule from the other groups. It also depends on
            // src's locked flag, not only on the modified flags.
            if (src.IsProtectionApplied)
            {
                // When GetLockedFlag returns false, both protection values are copied whatever
                // their own modified flags say; when it returns true, each moves only if it is
                // marked modified.
                if (src.IsModified(StyleModifyFlag.Locked) || !src.GetLockedFlag())
                {
                    dest.IsLocked = src.IsLocked;
                }
                if (src.IsModified(StyleModifyFlag.HideFormula) || !src.GetLockedFlag())
                {
                    dest.IsFormulaHidden = src.IsFormulaHidden;
                }
            }
        }

        /// <summary>
        /// Copies whole property groups from src to dest, but only the groups that src has applied
        /// and dest has not, so anything dest already defines is kept. CopyStylesBetweenWorkbooks
        /// uses this to let an unnamed style take groups from its parent. Unlike CopyModifiedStyle,
        /// it ignores per-property modified flags and takes every value of a group. For example,
        /// all seven alignment settings arrive together when dest has no alignment of its own.
        /// </summary>
        internal static void FillMissingStyleProperties(Style src, Style dest)
        {
            if (src.IsBorderApplied && !dest.IsBorderApplied)
            {
                // The border set is copied as a whole and then marked modified with the Borders
                // flag.
                dest.Borders.CopyFrom(src.Borders, null);
                dest.Modified(StyleModifyFlag.Borders);
            }
            // The font is copied whole with CopyFrom; no separate modified flag is set here,
            // unlike for borders.
            if (src.IsFontApplied && !dest.IsFontApplied)
            {
                dest.Font.CopyFrom(src.Font, null);
            }
            if (src.IsNumberFormatApplied && !dest.IsNumberFormatApplied)
            {
                dest.CopyNumberFormatFrom(src);
            }
            if (src.IsAlignmentApplied && !dest.IsAlignmentApplied)
            {
                dest.HorizontalAlignment = src.HorizontalAlignment;
                dest.VerticalAlignment = src.VerticalAlignment;
                dest.SetIndentLevel(src.IndentLevel);
                dest.RotationAngle = src.RotationAngle;
                dest.IsTextWrapped = src.IsTextWrapped;
                dest.ShrinkToFit = src.ShrinkToFit;
                dest.TextDirection = src.TextDirection;
            }
            // Fill is taken through the public color properties and the pattern, not by copying
            // the internal color objects as CopyModifiedStyle does.
            if (src.IsFillApplied && !dest.IsFillApplied)
            {
                dest.ForegroundColor = src.ForegroundColor;
                dest.BackgroundColor = src.BackgroundColor;
                dest.Pattern = src.Pattern;
            }
            if (src.IsProtectionApplied && !dest.IsProtectionApplied)
            {
                dest.IsLocked = src.IsLocked;
                dest.IsFormulaHidden = src.IsFormulaHidden;
            }
            // The quote prefix is only ever switched on here: a false value on src leaves dest
            // unchanged, and a true value is copied even when dest has applied every group.
            if (src.GetQuotePrefix())
            {
                dest.SetQuotePrefix(src.GetQuotePrefix());
            }
        }

        /// <summary>
        /// Copies the properties that flag selects from srcStyle to destStyle, whatever the
        /// source's modified flags say. A whole-group flag (Borders, Font, Alignments) overrides
        /// the individual flags of its group, which are read only when it is off. NumberFormat,
        /// CellShading, Locked, HideFormula and QuotePrefix have no per-property variants.
        /// </summary>
        internal static void CopyStyleByFlag(Style srcStyle, Style destStyle, StyleFlag flag)
        {
            // With All set, the selection is replaced by a fresh StyleFlag that lists groups one
            // by one. Only the local variable is reassigned, so the caller's StyleFlag object is
            // not changed. Alignments and QuotePrefix are not among the flags turned on there, so
            // alignment goes through the individual alignment flags that are set.
            if (flag.All)
            {
                flag = new StyleFlag();
                flag.Borders = (true); flag.Font = (true); flag.CellShading = (true); flag.HideFormula = (true); flag.HorizontalAlignment = (true); flag.Indent = (true);
                flag.Locked = (true); flag.NumberFormat = (true); flag.Rotation = (true); flag.ShrinkToFit = (true); flag.TextDirection = (true); flag.VerticalAlignment = (true); flag.WrapText = (true);
            }
            if (flag.Borders)
            {
                // The whole border set is copied and marked modified. With Borders off, each
                // selected side below copies only its color and line style, and no modified flag
                // is set here.
                destStyle.Borders.CopyFrom(srcStyle.Borders, null);
                destStyle.Modified(StyleModifyFlag.Borders);
            }
            else
            {
                if (flag.LeftBorder)
                {
                    destStyle.Borders[BorderType.LeftBorder].Color = srcStyle.Borders[BorderType.LeftBorder].Color;
                    destStyle.Borders[BorderType.LeftBorder].LineStyle = srcStyle.Borders[BorderType.LeftBorder].LineStyle;
                }
                if (flag.RightBorder)
                {
                    destStyle.Borders[BorderType.RightBorder].Color = srcStyle.Borders[BorderType.RightBorder].Color;
                    destStyle.Borders[BorderType.RightBorder].LineStyle = srcStyle.Borders[BorderType.RightBorder].LineStyle;
                }
                if (flag.TopBorder)
                {
                    destStyle.Borders[BorderType.TopBorder].Color = srcStyle.Borders[BorderType.TopBorder].Color;
                    destStyle.Borders[BorderType.TopBorder].LineStyle = srcStyle.Borders[BorderType.TopBorder].LineStyle;
                }
                if (flag.BottomBorder)
                {
                    destStyle.Borders[BorderType.BottomBorder].Color = srcStyle.Borders[BorderType.BottomBorder].Color;
                    destStyle.Borders[BorderType.BottomBorder].LineStyle = srcStyle.Borders[BorderType.BottomBorder].LineStyle;
                }
                if (flag.DiagonalDownBorder)
                {
                    destStyle.Borders[BorderType.DiagonalDown].Color = srcStyle.Borders[BorderType.DiagonalDown].Color;
                    destStyle.Borders[BorderType.DiagonalDown].LineStyle = srcStyle.Borders[BorderType.DiagonalDown].LineStyle;
                }
                if (flag.DiagonalUpBorder)
                {
                    destStyle.Borders[BorderType.DiagonalUp].Color = srcStyle.Borders[BorderType.DiagonalUp].Color;
                    destStyle.Borders[BorderType.DiagonalUp].LineStyle = srcStyle.Borders[BorderType.DiagonalUp].LineStyle;
                }
            }
            if (flag.Font)
            {
                // A full font copy replaces every font attribute; with Font off, each individual
                // flag below copies one attribute.
                destStyle.Font.CopyFrom(srcStyle.Font, null);
            }
            else
            {
                if (flag.FontBold)
                {
                    destStyle.Font.IsBold = srcStyle.Font.IsBold;
                }
                if (flag.FontColor)
                {
                    destStyle.Font.Color = srcStyle.Font.Color;
                }
                if (flag.FontItalic)
                {
                    destStyle.Font.IsItalic = srcStyle.Font.IsItalic;
                }
                if (flag.FontName)
                {
                    // The source font's name and scheme type are passed with true as CopyName's
                    // second argument. CopyFontIfFlagged and CopyModifiedFont pass false and
                    // FontSchemeType.None instead.
                    destStyle.Font.CopyName(srcStyle.Font.Name, true, srcStyle.Font.SchemeType);
                }
                if (flag.FontScript)
                {
                    destStyle.Font.SetFontFamily(srcStyle.Font.GetFontScriptValue());
                }
                if (flag.FontSize)
                {
                    destStyle.Font.DoubleSize = srcStyle.Font.DoubleSize;
                }
                if (flag.FontStrike)
                {
                    destStyle.Font.IsStrikeout = srcStyle.Font.IsStrikeout;
                }
                if (flag.FontUnderline)
                {
                    destStyle.Font.Underline = srcStyle.Font.Underline;
                }
            }
            // The number format comes across through CopyNumberFormatFrom, the same call
            // FillMissingStyleProperties uses.
            if (flag.NumberFormat)
            {
                destStyle.CopyNumberFormatFrom(srcStyle);
            }
            // Alignments copies all seven alignment settings at once, with the indent set through
            // SetIndentLevel.
            if (flag.Alignments)
            {
                destStyle.HorizontalAlignment = srcStyle.HorizontalAlignment;
                destStyle.VerticalAlignment = srcStyle.VerticalAlignment;
                destStyle.SetIndentLevel(srcStyle.IndentLevel);
                destStyle.RotationAngle = srcStyle.RotationAngle;
                destStyle.IsTextWrapped = srcStyle.IsTextWrapped;
                destStyle.ShrinkToFit = srcStyle.ShrinkToFit;
                destStyle.TextDirection = srcStyle.TextDirection;
            }
            else
            {
                // Horizontal alignment is also copied when only Indent is selected and the source
                // indent is non-zero. With flag.Indent and IndentLevel 2, both alignment and
                // indent are copied; with IndentLevel 0, only the indent.
                if (flag.HorizontalAlignment || (flag.Indent && srcStyle.IndentLevel != 0))
                {
                    destStyle.HorizontalAlignment = srcStyle.HorizontalAlignment;
                }
                if (flag.VerticalAlignment)
                {
                    destStyle.VerticalAlignment = srcStyle.VerticalAlignment;
                }
                if (flag.Indent)
                {
                    destStyle.SetIndentLevel(srcStyle.IndentLevel);
                }
                if (flag.Rotation)
                {
                    destStyle.RotationAngle = srcStyle.RotationAngle;
                }
                if (flag.WrapText)
                {
                    destStyle.IsTextWrapped = srcStyle.IsTextWrapped;
                }
                if (flag.ShrinkToFit)
                {
                    destStyle.ShrinkToFit = srcStyle.ShrinkToFit;
                }
                if (flag.TextDirection)
                {
                    destStyle.TextDirection = srcStyle.TextDirection;
                }
            }
            // Cell shading copies both colors and the pattern together through the public
            // properties.
            if (flag.CellShading)
            {
                destStyle.ForegroundColor = srcStyle.ForegroundColor;
                destStyle.BackgroundColor = srcStyle.BackgroundColor;
                destStyle.Pattern = srcStyle.Pattern;
            }
            if (flag.Locked)
            {
                destStyle.IsLocked = srcStyle.IsLocked;
            }
            if (flag.HideFormula)
            {
                destStyle.IsFormulaHidden = srcStyle.IsFormulaHidden;
            }
            // QuotePrefix copies the value either way, so a false source clears the destination,
            // unlike FillMissingStyleProperties, which only ever sets it.
            if (flag.QuotePrefix)
            {
                destStyle.SetQuotePrefix(srcStyle.GetQuotePrefix());
            }
        }
        /// <summary>
        /// Applies CopyFontByFlag to the source style's font, for callers that hold a Style on one
        /// side and a bare Font on the other.
        /// </summary>
        internal static void CopyStyleFontByFlag(Style src, Font dest, StyleFlag flag)
        {
            CopyFontByFlag(src.Font, dest, flag);
        }
        /// <summary>
        /// Copies the font attributes that flag selects. Font or All triggers a full copy and
        /// returns at once, so the individual flags are then ignored. Otherwise each selected
        /// attribute is assigned whether or not the source marked it modified, and only the name
        /// step reads a modified flag.
        /// </summary>
        internal static void CopyFontByFlag(Font src, Font dest, StyleFlag flag)
        {
            if (flag.Font || flag.All)
            {
                dest.CopyFrom(src, null);
                return;
            }
            if (flag.FontBold)
            {
                dest.IsBold = src.IsBold;
            }
            if (flag.FontColor)
            {
                dest.Color = src.Color;
            }
            if (flag.FontItalic)
            {
                dest.IsItalic = src.IsItalic;
            }
            if (flag.FontName)
            {
                // Whether src has FontName marked modified is passed to CopyName together with the
                // source scheme type; the other name copies in this class pass a fixed true or
                // false instead.
                bool isDefaultFontName = src.IsModified(StyleModifyFlag.FontName);
                dest.CopyName(src.Name, isDefaultFontName, src.SchemeType);
            }
            if (flag.FontScript)
            {
                dest.SetFontFamily(src.GetFontScriptValue());
            }
            if (flag.FontSize)
            {
                dest.DoubleSize = src.DoubleSize;
            }
            if (flag.FontStrike)
            {
                dest.IsStrikeout = src.IsStrikeout;
            }
            if (flag.FontUnderline)
            {
                dest.Underline = src.Underline;
            }
        }
        /// <summary>
        /// Uses the same selection logic as CopyFontByFlag, except that the name goes through
        /// CopyName with false and FontSchemeType.None, so the source scheme type is not carried
        /// over.
        /// </summary>
        internal static void CopyFontIfFlagged(Font src, Font dest, StyleFlag flag)
        {
            if (flag.Font || flag.All)
            {
                dest.CopyFrom(src, null);
                return;
            }
            if (flag.FontBold)
            {
                dest.IsBold = src.IsBold;
            }
            else if (src.IsBold)
            {
                dest.IsModified(StyleModifyFlag.FontWeight);
            }
            if (flag.FontColor)
            {
                dest.Color = src.Color;
            }
            if (flag.FontItalic)
            {
                dest.IsItalic = src.IsItalic;
            }
            if (flag.FontName)
            {
                dest.CopyName(src.Name, false, FontSchemeType.None);
            }
            if (flag.FontScript)
            {
                dest.SetFontFamily(src.GetFontScriptValue());
            }
            if (flag.FontSize)
            {
                dest.DoubleSize = src.DoubleSize;
            }
            if (flag.FontStrike)
            {
                dest.IsStrikeout = src.IsStrikeout;
            }
            if (flag.FontUnderline)
            {
                dest.Underline = src.Underline;
            }
        }
        /// <summary>
        /// Copies each font attribute that src marks modified, independent of any StyleFlag;
        /// unmodified attributes on dest are left alone. The FontWeight flag is carried as IsBold.
        /// Charset and the FontFamily flag are not handled here, unlike in CopyModifiedStyle.
        /// </summary>
        internal static void CopyModifiedFont(Font src, Font dest)
        {
            if (src.IsModified(StyleModifyFlag.FontWeight))
            {
                dest.IsBold = src.IsBold;
            }
            if (src.IsModified(StyleModifyFlag.FontColor))
            {
                dest.Color = src.Color;
            }
            if (src.IsModified(StyleModifyFlag.FontItalic))
            {
                dest.IsItalic = src.IsItalic;
            }
            if (src.IsModified(StyleModifyFlag.FontName))
            {
                dest.CopyName(src.Name, false, FontSchemeType.None);
            }
            if (src.IsModified(StyleModifyFlag.FontScript))
            {
                dest.SetFontFamily(src.GetFontScriptValue());
            }
            if (src.IsModified(StyleModifyFlag.FontSize))
            {
                dest.DoubleSize = src.DoubleSize;
            }
            if (src.IsModified(StyleModifyFlag.FontStrike))
            {
                dest.IsStrikeout = src.IsStrikeout;
            }
            if (src.IsModified(StyleModifyFlag.FontUnderline))
            {
                dest.Underline = src.Underline;
            }
        }
        #region  Style
        /// <summary>
        /// Returns a fixed StringTable string for number. Numbers without a case (12 to 14,
        /// negatives and anything above 53) return name unchanged. Numbers 1 and 2 depend on name.
        /// With an underscore, the text after the first '_' is appended to a fixed prefix. Without
        /// one, a fixed string is returned, and with a null name the result is null.
        /// </summary>
        internal static string GetBuiltinNumberFormat(int number, string name)
        {
            switch (number)
            {
                case 0:
                    return StringTable.GetString(-301362751);
                case 1:
                    if (name != null)
                    {
                        // Only the first '_' matters: for a name "a_b_c" the appended suffix is
                        // "b_c". When '_' is the last character, Substring(i + 1) yields an empty
                        // suffix rather than throwing.
                        int i = name.IndexOf('_');
                        if (i != -1)
                        {
                            return StringTable.GetString(-301089189) + name.Substring(i + 1);
                        }
                        return StringTable.GetString(-301089007);
                    }
                    break;
                case 2:
                    if (name != null)
                    {
                        int i = name.IndexOf('_');
                        if (i != -1)
                        {
                            return StringTable.GetString(-300948347) + name.Substring(i + 1);
                        } return StringTable.GetString(-300948246);
                    }
                    break;
                case 3:
                    return StringTable.GetString(-301088837);
                case 4:
                    return StringTable.GetString(-301088841);
                case 5:
                    return StringTable.GetString(-301338975);
                case 6:
                    return StringTable.GetString(-301088864);
                case 7:
                    return StringTable.GetString(-301088880);
                case 8:
                    return StringTable.GetString(-301244291);
                case 9:
                    return StringTable.GetString(-301088891);
                case 10:
                    return StringTable.GetString(-301224219);
                case 11:
                    return StringTable.GetString(-301088788);
                case 15:
                    return StringTable.GetString(-301373072);
                case 16:
                    return StringTable.GetString(-300948264);
                case 17:
                    return StringTable.GetString(-300948279);
                case 18:
                    return StringTable.GetString(-300948422);
                case 19:
                    return StringTable.GetString(-300948437);
                case 20:
                    return StringTable.GetString(-300948444);
                case 21:
                    return StringTable.GetString(-300948464);
                case 22:
                    return StringTable.GetString(-300973752);
                case 23:
                    return StringTable.GetString(-300948468);
                case 24:
                    return StringTable.GetString(-300948365);
                case 25:
                    return StringTable.GetString(-301374709);
                case 26:
                    return StringTable.GetString(-300948383);
                case 27:
                    return StringTable.GetString(-300948386);
                case 28:
                    return StringTable.GetString(-300948396);
                case 29:
                    return StringTable.GetString(-300948410);
                case 30:
                    return StringTable.GetString(-300948048);
                case 31:
                    return StringTable.GetString(-300948060);
                case 32:
                    return StringTable.GetString(-300948088);
                case 33:
                    return StringTable.GetString(-300947972);
                case 34:
                    return StringTable.GetString(-300947986);
                case 35:
                    return StringTable.GetString(-300948014);
                case 36:
                    return StringTable.GetString(-300948026);
                case 37:
                    return StringTable.GetString(-300948182);
                case 38:
                    return StringTable.GetString(-300948188);
                case 39:
                    return StringTable.GetString(-300948216);
                case 40:
                    return StringTable.GetString(-300948100);
                case 41:
                    return StringTable.GetString(-300948128);
                case 42:
                    return StringTable.GetString(-300948142);
                case 43:
                    return StringTable.GetString(-300948154);
                case 44:
                    return StringTable.GetString(-300942678);
                case 45:
                    return StringTable.GetString(-300942690);
                case 46:
                    return StringTable.GetString(-300942712);
                case 47:
                    return StringTable.GetString(-300942596);
                case 48:
                    return StringTable.GetString(-300942624);
                case 49:
                    return StringTable.GetString(-300942636);
                case 50:
                    return StringTable.GetString(-300942650);
                case 51:
                    return StringTable.GetString(-300942806);
                case 52:
                    return StringTable.GetString(-300942818);
                case 53:
                    return StringTable.GetString(-300942846);
            }
            return name;
        }
        /// <summary>
        /// Reverse lookup for GetBuiltinNumberFormat. For each fixed string that method can return
        /// (cases 0, 3 to 11 and 15 to 53), this returns that case number. It returns -1 for null
        /// or any other string, including the prefixed forms built for 1 and 2. The switch on
        /// length, then on one character, only narrows which comparisons run; the exact ==
        /// comparison with the table string decides each result.
        /// </summary>
        internal static int GetBuiltinNumberFormatId(String name)
        {
            if (name != null)
            {
                // Reading a fixed position is safe inside each length case: name[7] runs only when
                // the length is 8, name[6] only when it is 7 and name[12] only when it is 13.
                switch (name.Length)
                {
                    case 5:
                        if (name[0] == 'C')
                        {
                            if (name == StringTable.GetString(-301088837))
                            {
                                return 3;
                            }
                        }
                        else if (name[0] == 'I')
                        {
                            if (name == StringTable.GetString(-300948444))
                            {
                                return 20;
                            }
                        }
                        else if (name[0] == 'O')
                        {
                            if (name == StringTable.GetString(-300948464))
                            {
                                return 21;
                            }
                        }
                        else if (name[0] == 'T')
                        {
                            if (name == StringTable.GetString(-301373072))
                            {
                                return 15;
                            }
                            else if (name == StringTable.GetString(-301374709))
                            {
                                return 25;
                            }
                        }
                        break;
                    case 8:
                        if (name[7] == '1')
                        {
                            if (name == StringTable.GetString(-300948264))
                            {
                                return 16;
                            }
                        }
                        else if (name[7] == '2')
                        {
                            if (name == StringTable.GetString(-300948279))
                            {
                                return 17;
                            }
                        }
                        else if (name[7] == '3')
                        {
                            if (name == StringTable.GetString(-300948422))
                            {
                                return 18;
                            }
                        }
                        else if (name[7] == '4')
                        {
                            if (name == StringTable.GetString(-300948437))
                            {
                                return 19;
                            }
                        }
                        else if (name[7] == 'y')
                        {
                            if (name == StringTable.GetString(-301088841))
                            {
                                return 4;
                            }
                        }
                        break;
                    case 7:
                        if (name[6] == '1')
                        {
                            if (name == StringTable.GetString(-300948410))
                            {
                                return 29;
                            }
                        }
                        else if (name[6] == '2')
                        {
                            if (name == StringTable.GetString(-300947972))
                            {
                                return 33;
                            }
                        }
                        else if (name[6] == '3')
                        {
                            if (name == StringTable.GetString(-300948182))
                            {
                                return 37;
                            }
                        }
                        else if (name[6] == '4')
                        {
                            if (name == StringTable.GetString(-300948128))
                            {
                                return 41;
                            }
                        }
                        else if (name[6] == '5')
                        {
                            if (name == StringTable.GetString(-300942690))
                            {
                                return 45;
                            }
                        }
                        else if (name[6] == '6')
                        {
                            if (name == StringTable.GetString(-300942636))
                            {
                                return 49;
                            }
                        }
                        else if (name[6] == 't')
                        {
                            if (name == StringTable.GetString(-301338975))
                            {
                                return 5;
                            }
                        }
                        else if (name[6] == 'l')
                        {
                            if (name == StringTable.GetString(-300948396))
                            {
                                return 28;
                            }
                        }
                        break;
                    case 9:
                        if (name[0] == 'C')
                        {
                            if (name == StringTable.GetString(-301088864))
                            {
                                return 6;
                            }
                        }
                        else if (name[0] == 'H')
                        {
                            if (name == StringTable.GetString(-301244291))
                            {
                                return 8;
                            }
                        }
                        break;
                    case 12:
                        if (name[0] == 'C')
                        {
                            if (name == StringTable.GetString(-301088880))
                            {
                                return 7;
                            }
                        }
                        else if (name[0] == 'W')
                        {
                            if (name == StringTable.GetString(-301088788))
                            {
                                return 11;
                            }
                        }
                        break;
                    case 4:
                        if (name[0] == 'N')
                        {
                            if (name == StringTable.GetString(-301224219))
                            {
                                return 10;
                            }
                        }
                        else if (name[0] == 'G')
                        {
                            if (name == StringTable.GetString(-300948383))
                            {
                                return 26;
                            }
                        }
                        break;
                    case 11:
                        if (name[0] == 'C')
                        {
                            if (name == StringTable.GetString(-300973752))
                            {
                                return 22;
                            }
                        }
                        else if (name[0] == 'L')
                        {
                            if (name == StringTable.GetString(-300948365))
                            {
                                return 24;
                            }
                        }
                        break;
                    // Names of length 13 are sorted by their last character, and each group is
                    // then compared with up to three candidates.
                    case 13:
                        switch (name[12])
                        {
                            case '1':
                                if (name == StringTable.GetString(-300948048))
                                {
                                    return 30;
                                }
                                else if (name == StringTable.GetString(-300948060))
                                {
                                    return 31;
                                }
                                else if (name == StringTable.GetString(-300948088))
                                {
                                    return 32;
                                }
                                break;
                            case '2':
                                if (name == StringTable.GetString(-300947986))
                                {
                                    return 34;
                                }
                                else if (name == StringTable.GetString(-300948014))
                                {
                                    return 35;
                                }
                                else if (name == StringTable.GetString(-300948026))
                                {
                                    return 36;
                                }
                                break;
                            case '3':
                                if (name == StringTable.GetString(-300948188))
                                {
                                    return 38;
                                }
                                else if (name == StringTable.GetString(-300948216))
                                {
                                    return 39;
                                }
                                else if (name == StringTable.GetString(-300948100))
                                {
                                    return 40;
                                }
                                break;
                            case '4':
                                if (name == StringTable.GetString(-300948142))
                                {
                                    return 42;
                                }
                                else if (name == StringTable.GetString(-300948154))
                                {
                                    return 43;
                                }
                                else if (name == StringTable.GetString(-300942678))
                                {
                                    return 44;
                                }
                                break;
                            case '5':
                                if (name == StringTable.GetString(-300942712))
                                {
                                    return 46;
                                }
                                else if (name == StringTable.GetString(-300942596))
                                {
                                    return 47;
                                }
                                else if (name == StringTable.GetString(-300942624))
                                {
                                    return 48;
                                }
                                break;
                            case '6':
                                if (name == StringTable.GetString(-300942650))
                                {
                                    return 50;
                                }
                                else if (name == StringTable.GetString(-300942806))
                                {
                                    return 51;
                                }
                                else if (name == StringTable.GetString(-300942818))
                                {
                                    return 52;
                                }
                                break;
                        }
                        break;
                    // Lengths with a single candidate skip the character test and compare
                    // directly.
                    case 6:
                        if (name == StringTable.GetString(-301362751))
                        {
                            return 0;
                        }
                        break;
                    case 18:
                        if (name == StringTable.GetString(-301088891))
                        {
                            return 9;
                        }
                        break;
                    case 10:
                        if (name == StringTable.GetString(-300948468))
                        {
                            return 23;
                        }
                        break;
                    case 3:
                        if (name == StringTable.GetString(-300948386))
                        {
                            return 27;
                        }
                        break;
                    case 16:
                        if (name == StringTable.GetString(-300942846))
                        {
                            return 53;
                        }
                        break;
                }

            }
            return -1;
        }
        /// <summary>
        /// 内建样式
        /// </summary>
        internal static Style CreateBuiltinStyle(BuiltinStyleType type, WorksheetCollection worksheets)
        {
            // Builds a Style for a built-in type and returns null for any type without a case; no
            // call here adds it to a table. Normal copies the workbook's normal style whole. Most
            // other styles take the normal font's name and size and then set their own color,
            // weight, fill and borders. Each case sets its display name from StringTable, mostly
            // from the same entries that GetBuiltinNumberFormat returns, so those names map back
            // through GetBuiltinNumberFormatId.
            Style style = new Style(worksheets);
            // BuiltinIndex records the requested type as its integer value.
            style.BuiltinIndex = (int)type;
            style.SetFlag(false);
            // The normal style is fetched before the switch because most cases copy from it,
            // although the number-only cases never read it.
            Style normalStyle = worksheets.GetNormalStyle();
            switch (type)
            {
                case BuiltinStyleType.Normal:
                    style.CopyFrom(normalStyle, null);
                    style.SetNamedStyleName(StringTable.GetString(-301362751));
                    return style;
                // The number-only styles (Comma, Comma1, Currency, Currency1, Percent) set just a
                // number id and a name; font, fill and borders keep whatever the constructor gave
                // them.
                case BuiltinStyleType.Comma:
                    style.Number = 43;
                    style.SetNamedStyleName(StringTable.GetString(-301088837));
                    return style;
                case BuiltinStyleType.Comma1:
                    style.Number = 41;
                    style.SetNamedStyleName(StringTable.GetString(-301088864));
                    return style;
                case BuiltinStyleType.Currency:
                    style.Number = 44;
                    style.SetNamedStyleName(StringTable.GetString(-301088841));
                    return style;
                case BuiltinStyleType.Currency1:
                    style.Number = 42;
                    style.SetNamedStyleName(StringTable.GetString(-301088880));
                    return style;
                case BuiltinStyleType.Percent:
                    style.Number = 9;
                    style.SetNamedStyleName(StringTable.GetString(-301338975));
                    return style;
                // Hyperlink and FollowedHyperlink differ only in their names: both take the normal
                // font name and size, a blue RGB font color marked modified, and a single
                // underline.
                case BuiltinStyleType.Hyperlink:
                    style.SetNamedStyleName(StringTable.GetString(-301244291));
                    style.Font.CopyName(normalStyle.Font.Name, true, normalStyle.Font.SchemeType);
                    style.Font.Size = normalStyle.Font.Size;
                    style.Font.SetCellColor(new CellColor2(false, ColorType.RGB, System.Drawing.Color.Blue.ToArgb()));
                    style.Modified(StyleModifyFlag.FontColor);
                    style.Font.Underline = FontUnderlineType.Single;
                    return style;
                case BuiltinStyleType.FollowedHyperlink:
                    style.SetNamedStyleName(StringTable.GetString(-301088891));
                    style.Font.CopyName(normalStyle.Font.Name, true, normalStyle.Font.SchemeType);
                    style.Font.Size = normalStyle.Font.Size;
                    style.Font.SetCellColor(new CellColor2(false, ColorType.RGB, System.Drawing.Color.Blue.ToArgb()));
                    style.Modified(StyleModifyFlag.FontColor);
                    style.Font.Underline = FontUnderlineType.Single;
                    return style;
                // Accent styles pair a theme font color with a solid theme fill, and Accent1 to
                // Accent6 use theme colors 4 to 9 in order. The plain and SixtyPercent variants
                // use font theme color 0, while the TwentyPercent and FortyPercent variants use 1.
                // Apart from that, the variants differ only in the tint passed to SetThemeFill,
                // which is 0 for the plain accents.
                case BuiltinStyleType.Accent1:
                    CopyFontWithThemeColor(style, normalStyle, 0);
                    SetThemeFill(style, 4, 0); 
                    style.SetNamedStyleName(StringTable.GetString(-300948410));
                    return style;
                case BuiltinStyleType.Accent2:
                    CopyFontWithThemeColor(style, normalStyle, 0);
                    SetThemeFill(style, 5, 0);
                    style.SetNamedStyleName(StringTable.GetString(-300947972));
                    return style;
                case BuiltinStyleType.Accent3:
                    CopyFontWithThemeColor(style, normalStyle, 0);
                    SetThemeFill(style, 6, 0);
                    style.SetNamedStyleName(StringTable.GetString(-300948182));
                    return style;
                case BuiltinStyleType.Accent4:
                    CopyFontWithThemeColor(style, normalStyle, 0);
                    SetThemeFill(style, 7, 0); 
                    style.SetNamedStyleName(StringTable.GetString(-300948128));
                    return style;
                case BuiltinStyleType.Accent5:
                    CopyFontWithThemeColor(style, normalStyle, 0);
                    SetThemeFill(style, 8, 0);
                    style.SetNamedStyleName(StringTable.GetString(-300942690));
                    return style;
                case BuiltinStyleType.Accent6:
                    CopyFontWithThemeColor(style, normalStyle, 0);
                    SetThemeFill(style, 9, 0);
                    style.SetNamedStyleName(StringTable.GetString(-300942636));
                    return style;
                case BuiltinStyleType.TwentyPercentAccent1:
                    CopyFontWithThemeColor(style, normalStyle, 1);
                    SetThemeFill(style, 4, 0.7999816888943144);
                    style.SetNamedStyleName(StringTable.GetString(-300948048));
                    return style;
                case BuiltinStyleType.TwentyPercentAccent2:
                    CopyFontWithThemeColor(style, normalStyle, 1);
                    SetThemeFill(style, 5, 0.7999816888943144);
                    style.SetNamedStyleName(StringTable.GetString(-300947986));
                    return style;
                case BuiltinStyleType.TwentyPercentAccent3:
                    CopyFontWithThemeColor(style, normalStyle, 1);
                    SetThemeFill(style, 6, 0.7999816888943144);
                    style.SetNamedStyleName(StringTable.GetString(-300948188));
                    return style;
                case BuiltinStyleType.TwentyPercentAccent4:
                    CopyFontWithThemeColor(style, normalStyle, 1);
                    SetThemeFill(style, 7, 0.7999816888943144);
                    style.SetNamedStyleName(StringTable.GetString(-300948142));
                    return style;
                case BuiltinStyleType.TwentyPercentAccent5:
                    CopyFontWithThemeColor(style, normalStyle, 1);
                    SetThemeFill(style, 8, 0.7999816888943144);
                    style.SetNamedStyleName(StringTable.GetString(-300942712));
                    return style;
                case BuiltinStyleType.TwentyPercentAccent6:
                    CopyFontWithThemeColor(style, normalStyle, 1);
                    SetThemeFill(style, 9, 0.7999816888943144);
                    style.SetNamedStyleName(StringTable.GetString(-300942650));
                    return style;
                case BuiltinStyleType.FortyPercentAccent1:
                    CopyFontWithThemeColor(style, normalStyle, 1);
                    SetThemeFill(style, 4, 0.5999938962981048);
                    style.SetNamedStyleName(StringTable.GetString(-300948060));
                    return style;
                case BuiltinStyleType.FortyPercentAccent2:
                    CopyFontWithThemeColor(style, normalStyle, 1);
                    SetThemeFill(style, 5, 0.5999938962981048);
                    style.SetNamedStyleName(StringTable.GetString(-300948014));
                    return style;
                case BuiltinStyleType.FortyPercentAccent3:
                    CopyFontWithThemeColor(style, normalStyle, 1);
                    SetThemeFill(style, 6, 0.5999938962981048);
                    style.SetNamedStyleName(StringTable.GetString(-300948216));
                    return style;
                case BuiltinStyleType.FortyPercentAccent4:
                    CopyFontWithThemeColor(style, normalStyle, 1);
                    SetThemeFill(style, 7, 0.5999938962981048);
                    style.SetNamedStyleName(StringTable.GetString(-300948154));
                    return style;
                case BuiltinStyleType.FortyPercentAccent5:
                    CopyFontWithThemeColor(style, normalStyle, 1);
                    SetThemeFill(style, 8, 0.5999938962981048);
                    style.SetNamedStyleName(StringTable.GetString(-300942596));
                    return style;
                case BuiltinStyleType.FortyPercentAccent6:
                    CopyFontWithThemeColor(style, normalStyle, 1);
                    SetThemeFill(style, 9, 0.5999938962981048);
                    style.SetNamedStyleName(StringTable.GetString(-300942806));
                    return style;
                case BuiltinStyleType.SixtyPercentAccent1:
                    CopyFontWithThemeColor(style, normalStyle, 0);
                    SetThemeFill(style, 4, 0.3999755851924192);
                    style.SetNamedStyleName(StringTable.GetString(-300948088));
                    return style;
                case BuiltinStyleType.SixtyPercentAccent2:
                    CopyFontWithThemeColor(style, normalStyle, 0);
                    SetThemeFill(style, 5, 0.3999755851924192);
                    style.SetNamedStyleName(StringTable.GetString(-300948026));
                    return style;
                case BuiltinStyleType.SixtyPercentAccent3:
                    CopyFontWithThemeColor(style, normalStyle, 0);
                    SetThemeFill(style, 6, 0.3999755851924192);
                    style.SetNamedStyleName(StringTable.GetString(-300948100));
                    return style;
                case BuiltinStyleType.SixtyPercentAccent4:
                    CopyFontWithThemeColor(style, normalStyle, 0);
                    SetThemeFill(style, 7, 0.3999755851924192);
                    style.SetNamedStyleName(StringTable.GetString(-300942678));
                    return style;
                case BuiltinStyleType.SixtyPercentAccent5:
                    CopyFontWithThemeColor(style, normalStyle, 0);
                    SetThemeFill(style, 8, 0.3999755851924192);
                    style.SetNamedStyleName(StringTable.GetString(-300942624));
                    return style;
                case BuiltinStyleType.SixtyPercentAccent6:
                    CopyFontWithThemeColor(style, normalStyle, 0);
                    SetThemeFill(style, 9, 0.3999755851924192);
                    style.SetNamedStyleName(StringTable.GetString(-300942818));
                    return style;
                // Bad, Good and Neutral share one shape. Each takes the normal font name and size,
                // sets a fixed RGB font color, a solid pattern and a fixed RGB foreground color,
                // and marks both colors modified.
                case BuiltinStyleType.Bad:
                    style.SetNamedStyleName(StringTable.GetString(-300948386));
                    style.Font.CopyName(normalStyle.Font.Name, true, normalStyle.Font.SchemeType);
                    style.Font.Size = normalStyle.Font.Size;
                    style.Font.SetCellColor(new CellColor2(false, ColorType.RGB, 10223622));
                    style.Modified(StyleModifyFlag.FontColor);
                    style.Pattern = BackgroundType.Solid;
                    style.InternalForegroundColor.SetColor(ColorType.RGB, 16762830);
                    style.Modified(StyleModifyFlag.ForegroundColor);
                    return style;
                case BuiltinStyleType.Good:
                    style.SetNamedStyleName(StringTable.GetString(-300948383));
                    style.Font.CopyName(normalStyle.Font.Name, true, normalStyle.Font.SchemeType);
                    style.Font.Size = normalStyle.Font.Size;
                    style.Font.SetCellColor(new CellColor2(false, ColorType.RGB, 24832));
                    style.Modified(StyleModifyFlag.FontColor);
                    style.Pattern = BackgroundType.Solid;
                    style.InternalForegroundColor.SetColor(ColorType.RGB, 13037518);
                    style.Modified(StyleModifyFlag.ForegroundColor);
                    return style;
                case BuiltinStyleType.Neutral:
                    style.SetNamedStyleName(StringTable.GetString(-300948396));
                    style.Font.CopyName(normalStyle.Font.Name, true, normalStyle.Font.SchemeType);
                    style.Font.Size = normalStyle.Font.Size;
                    style.Font.SetCellColor(new CellColor2(false, ColorType.RGB, 10249472));
                    style.Modified(StyleModifyFlag.FontColor);
                    style.Pattern = BackgroundType.Solid;
                    style.InternalForegroundColor.SetColor(ColorType.RGB, 16771996);
                    style.Modified(StyleModifyFlag.ForegroundColor);
                    return style;
                // Title does not take the normal font name; it uses its own StringTable name with
                // the Major scheme, bold, size 18, family 2 and theme font color 3.
                case BuiltinStyleType.Title:
                    style.SetNamedStyleName(StringTable.GetString(-301373072));
                    style.Font.CopyName(StringTable.GetString(-300942741), true, FontSchemeType.Major);
                    style.Font.IsBold = (true);
                    style.Font.Size = 18;
                    style.Font.SetFontFamily(2);
                    style.Font.SetCellColor(new CellColor2(false, ColorType.Theme, 3));
                    style.Modified(StyleModifyFlag.FontColor);
                    return style;
                // Header1 to Header3 use sizes 15, 13 and 11, each with a bottom border in theme
                // color 4 that is marked modified. Header2 and Header3 add a tint to that border,
                // and Header3 uses a Medium line instead of Thick. Header4 keeps the normal size
                // and has no border.
                case BuiltinStyleType.Header1:
                    style.SetNamedStyleName(StringTable.GetString(-300948264));
                    style.Font.CopyName(normalStyle.Font.Name, true, normalStyle.Font.SchemeType);
                    style.Font.IsBold = (true);
                    style.Font.Size = 15;
                    style.Font.SetFontFamily(2);
                    style.Font.SetCellColor(new CellColor2(false, ColorType.Theme, 3));
                    style.Modified(StyleModifyFlag.FontColor);
                    style.Borders[BorderType.BottomBorder].LineStyle = CellBorderType.Thick;
                    style.Borders[BorderType.BottomBorder].InternalColor.SetColor(ColorType.Theme, 4);
                    style.Modified(StyleModifyFlag.BottomBorder);
                    return style;
                case BuiltinStyleType.Header2:
                    style.SetNamedStyleName(StringTable.GetString(-300948279));
                    style.Font.CopyName(normalStyle.Font.Name, true, normalStyle.Font.SchemeType);
                    style.Font.IsBold = (true);
                    style.Font.Size = 13;
                    style.Font.SetFontFamily(2);
                    style.Font.SetCellColor(new CellColor2(false, ColorType.Theme, 3));
                    style.Modified(StyleModifyFlag.FontColor);
                    style.Borders[BorderType.BottomBorder].LineStyle = CellBorderType.Thick;
                    style.Borders[BorderType.BottomBorder].InternalColor.SetColor(ColorType.Theme, 4);
                    style.Borders[BorderType.BottomBorder].InternalColor.SetTint(0.499984740745262);
                    style.Modified(StyleModifyFlag.BottomBorder);
                    return style;
                case BuiltinStyleType.Header3:
                    style.SetNamedStyleName(StringTable.GetString(-300948422));
                    style.Font.CopyName(normalStyle.Font.Name, true, normalStyle.Font.SchemeType);
                    style.Font.IsBold = (true);
                    style.Font.Size = 11;
                    style.Font.SetFontFamily(2);
                    style.Font.SetCellColor(new CellColor2(false, ColorType.Theme, 3));
                    style.Modified(StyleModifyFlag.FontColor);
                    style.Borders[BorderType.BottomBorder].LineStyle = CellBorderType.Medium;
                    style.Borders[BorderType.BottomBorder].InternalColor.SetColor(ColorType.Theme, 4);
                    style.Borders[BorderType.BottomBorder].InternalColor.SetTint(0.3999755851924192);
                    style.Modified(StyleModifyFlag.BottomBorder);
                    return style;
                case BuiltinStyleType.Header4:
                    style.SetNamedStyleName(StringTable.GetString(-300948437));
                    style.Font.CopyName(normalStyle.Font.Name, true, normalStyle.Font.SchemeType);
                    style.Font.IsBold = (true);
                    style.Font.Size = normalStyle.Font.Size;
                    style.Font.SetFontFamily(2);
                    style.Font.SetCellColor(new CellColor2(false, ColorType.Theme, 3));
                    style.Modified(StyleModifyFlag.FontColor);
                    return style;
                // Total has a Double bottom border and a Thin top border, both in theme color 4,
                // and marks each side modified.
                case BuiltinStyleType.Total:
                    style.SetNamedStyleName(StringTable.GetString(-301374709));
                    style.Font.CopyName(normalStyle.Font.Name, true, normalStyle.Font.SchemeType);
                    style.Font.IsBold = (true);
                    style.Font.Size = normalStyle.Font.Size;
                    style.Font.SetFontFamily(2);
                    style.Font.SetCellColor(new CellColor2(false, ColorType.Theme, 3));
                    style.Modified(StyleModifyFlag.FontColor);
                    style.Borders[BorderType.BottomBorder].LineStyle = CellBorderType.Double;
                    style.Borders[BorderType.BottomBorder].InternalColor.SetColor(ColorType.Theme, 4);
                    style.Modified(StyleModifyFlag.BottomBorder);
                    style.Borders[BorderType.TopBorder].LineStyle = CellBorderType.Thin;
                    style.Borders[BorderType.TopBorder].InternalColor.SetColor(ColorType.Theme, 4);
                    style.Modified(StyleModifyFlag.TopBorder);
                    return style;
                // Input, Output and Calculation give all four sides Thin lines in fixed RGB colors
                // and differ in their font and fill colors. Output's name comes from a StringTable
                // entry that neither number-format lookup uses.
                case BuiltinStyleType.Input:
                    style.SetNamedStyleName(StringTable.GetString(-300948444));
                    style.Font.IsBold = (true);
                    style.Font.CopyName(normalStyle.Font.Name, true, FontSchemeType.Minor);
                    style.Font.Size = normalStyle.Font.Size;
                    style.Font.SetFontFamily(2);
                    style.Font.SetCellColor(new CellColor2(false, ColorType.RGB, 4145014));
                    style.Modified(StyleModifyFlag.FontColor);
                    style.Pattern = BackgroundType.Solid;
                    style.InternalForegroundColor.SetColor(ColorType.RGB, 16764057);
                    style.Modified(StyleModifyFlag.ForegroundColor);
                    style.Borders[BorderType.LeftBorder].LineStyle = CellBorderType.Thin;
                    style.Borders[BorderType.LeftBorder].InternalColor.SetColor(ColorType.RGB, 0x7f7f7f);
                    style.Borders[BorderType.TopBorder].LineStyle = CellBorderType.Thin;
                    style.Borders[BorderType.TopBorder].InternalColor.SetColor(ColorType.RGB, 0x7f7f7f);
                    style.Borders[BorderType.RightBorder].LineStyle = CellBorderType.Thin;
                    style.Borders[BorderType.RightBorder].InternalColor.SetColor(ColorType.RGB, 0x7f7f7f);
                    style.Borders[BorderType.BottomBorder].LineStyle = CellBorderType.Thin;
                    style.Borders[BorderType.BottomBorder].InternalColor.SetColor(ColorType.RGB, 0x7f7f7f);
                    return style;
                case BuiltinStyleType.Output:
                    style.SetNamedStyleName(StringTable.GetString(-300942747));
                    style.Font.IsBold = (true);
                    style.Font.CopyName(normalStyle.Font.Name, true, FontSchemeType.Minor);
                    style.Font.Size = normalStyle.Font.Size;
                    style.Font.SetFontFamily(2);
                    style.Font.SetCellColor(new CellColor2(false, ColorType.RGB, 4144959));
                    style.Modified(StyleModifyFlag.FontColor);
                    style.Pattern = BackgroundType.Solid;
                    style.InternalForegroundColor.SetColor(ColorType.RGB, 15921906);
                    style.Modified(StyleModifyFlag.ForegroundColor);
                    style.Borders[BorderType.LeftBorder].LineStyle = CellBorderType.Thin;
                    style.Borders[BorderType.LeftBorder].InternalColor.SetColor(ColorType.RGB, 4144959);
                    style.Borders[BorderType.TopBorder].LineStyle = CellBorderType.Thin;
                    style.Borders[BorderType.TopBorder].InternalColor.SetColor(ColorType.RGB, 4144959);
                    style.Borders[BorderType.RightBorder].LineStyle = CellBorderType.Thin;
                    style.Borders[BorderType.RightBorder].InternalColor.SetColor(ColorType.RGB, 4144959);
                    style.Borders[BorderType.BottomBorder].LineStyle = CellBorderType.Thin;
                    style.Borders[BorderType.BottomBorder].InternalColor.SetColor(ColorType.RGB, 4144959);
                    return style;
                // Note is not bold and uses theme font color 1, a solid fixed RGB fill and Thin
                // sides in one fixed RGB color.
                case BuiltinStyleType.Note:
                    style.SetNamedStyleName(StringTable.GetString(-301224219));
                    style.Font.CopyName(normalStyle.Font.Name, true, FontSchemeType.Minor);
                    style.Font.Size = normalStyle.Font.Size;
                    style.Font.SetFontFamily(2);
                    style.Font.SetCellColor(new CellColor2(false, ColorType.Theme, 1));
                    style.Modified(StyleModifyFlag.FontColor);
                    style.Pattern = BackgroundType.Solid;
                    style.InternalForegroundColor.SetColor(ColorType.RGB, 16777164);
                    style.Modified(StyleModifyFlag.ForegroundColor);
                    style.Borders[BorderType.LeftBorder].LineStyle = CellBorderType.Thin;
                    style.Borders[BorderType.LeftBorder].InternalColor.SetColor(ColorType.RGB, 0xb2b2b2);
                    style.Borders[BorderType.TopBorder].LineStyle = CellBorderType.Thin;
                    style.Borders[BorderType.TopBorder].InternalColor.SetColor(ColorType.RGB, 0xb2b2b2);
                    style.Borders[BorderType.RightBorder].LineStyle = CellBorderType.Thin;
                    style.Borders[BorderType.RightBorder].InternalColor.SetColor(ColorType.RGB, 0xb2b2b2);
                    style.Borders[BorderType.BottomBorder].LineStyle = CellBorderType.Thin;
                    style.Borders[BorderType.BottomBorder].InternalColor.SetColor(ColorType.RGB, 0xb2b2b2);
                    return style;
                // WarningText changes only the font color, taken from System.Drawing.Color.Red
                // through ToArgb.
                case BuiltinStyleType.WarningText:
                    style.SetNamedStyleName(StringTable.GetString(-301088788));
                    style.Font.CopyName(normalStyle.Font.Name, true, FontSchemeType.Minor);
                    style.Font.Size = normalStyle.Font.Size;
                    style.Font.SetFontFamily(2);
                    style.Font.SetCellColor(new CellColor2(false, ColorType.RGB, System.Drawing.Color.Red.ToArgb()));
                    style.Modified(StyleModifyFlag.FontColor);
                    return style;
                case BuiltinStyleType.Calculation:
                    style.SetNamedStyleName(StringTable.GetString(-300973752));
                    style.Font.IsBold = (true);
                    style.Font.CopyName(normalStyle.Font.Name, true, FontSchemeType.Minor);
                    style.Font.Size = normalStyle.Font.Size;
                    style.Font.SetFontFamily(2);
                    style.Font.SetCellColor(new CellColor2(false, ColorType.RGB, 16416000));
                    style.Modified(StyleModifyFlag.FontColor);
                    style.Pattern = BackgroundType.Solid;
                    style.InternalForegroundColor.SetColor(ColorType.RGB, 15921906);
                    style.Modified(StyleModifyFlag.ForegroundColor);
                    style.Borders[BorderType.LeftBorder].LineStyle = CellBorderType.Thin;
                    style.Borders[BorderType.LeftBorder].InternalColor.SetColor(ColorType.RGB, 4144959);
                    style.Borders[BorderType.TopBorder].LineStyle = CellBorderType.Thin;
                    style.Borders[BorderType.TopBorder].InternalColor.SetColor(ColorType.RGB, 4144959);
                    style.Borders[BorderType.RightBorder].LineStyle = CellBorderType.Thin;
                    style.Borders[BorderType.RightBorder].InternalColor.SetColor(ColorType.RGB, 4144959);
                    style.Borders[BorderType.BottomBorder].LineStyle = CellBorderType.Thin;
                    style.Borders[BorderType.BottomBorder].InternalColor.SetColor(ColorType.RGB, 4144959);
                    return style;
                // CheckCell is the only built-in style here with Double lines on all four sides,
                // and its font uses theme color 0.
                case BuiltinStyleType.CheckCell:
                    style.SetNamedStyleName(StringTable.GetString(-300948468));
                    style.Font.IsBold = (true);
                    style.Font.CopyName(normalStyle.Font.Name, true, FontSchemeType.Minor);
                    style.Font.Size = normalStyle.Font.Size;
                    style.Font.SetFontFamily(2);
                    style.Font.SetCellColor(new CellColor2(false, ColorType.Theme, 0));
                    style.Modified(StyleModifyFlag.FontColor);
                    style.Pattern = BackgroundType.Solid;
                    style.InternalForegroundColor.SetColor(ColorType.RGB, 10855845);
                    style.Modified(StyleModifyFlag.ForegroundColor);
                    style.Borders[BorderType.LeftBorder].LineStyle = CellBorderType.Double;
                    style.Borders[BorderType.LeftBorder].InternalColor.SetColor(ColorType.RGB, 4144959);
                    style.Borders[BorderType.TopBorder].LineStyle = CellBorderType.Double;
                    style.Borders[BorderType.TopBorder].InternalColor.SetColor(ColorType.RGB, 4144959);
                    style.Borders[BorderType.RightBorder].LineStyle = CellBorderType.Double;
                    style.Borders[BorderType.RightBorder].InternalColor.SetColor(ColorType.RGB, 4144959);
                    style.Borders[BorderType.BottomBorder].LineStyle = CellBorderType.Double;
                    style.Borders[BorderType.BottomBorder].InternalColor.SetColor(ColorType.RGB, 4144959);
                    return style;
                // LinkedCell has no fill: only a font color and a Double bottom border, which is
                // marked modified.
                case BuiltinStyleType.LinkedCell:
                    style.SetNamedStyleName(StringTable.GetString(-300948365));
                    style.Font.CopyName(normalStyle.Font.Name, true, FontSchemeType.Minor);
                    style.Font.Size = normalStyle.Font.Size;
                    style.Font.SetFontFamily(2);
                    style.Font.SetCellColor(new CellColor2(false, ColorType.RGB, 16416000));
                    style.Modified(StyleModifyFlag.FontColor);
                    style.Borders[BorderType.BottomBorder].LineStyle = CellBorderType.Double;
                    style.Borders[BorderType.BottomBorder].InternalColor.SetColor(ColorType.RGB, 16744449);
                    style.Modified(StyleModifyFlag.BottomBorder);
                    return style;
                // ExplanatoryText is the only built-in style here set to italic.
                case BuiltinStyleType.ExplanatoryText:
                    style.SetNamedStyleName(StringTable.GetString(-300942846));
                    style.Font.IsItalic = (true);
                    style.Font.CopyName(normalStyle.Font.Name, true, FontSchemeType.Minor);
                    style.Font.Size = normalStyle.Font.Size;
                    style.Font.SetFontFamily(2);
                    style.Font.SetCellColor(new CellColor2(false, ColorType.RGB, 8355711));
                    style.Modified(StyleModifyFlag.FontColor);
                    return style;

            }
            // Reached only for types without a case, which get null instead of a style.
            return null;
        }
        /// <summary>
        /// Gives nStyle a solid theme-colored fill: pattern Solid, foreground color set to theme
        /// index themeType, and the tint set to percent. The built-in callers pass 0 for the plain
        /// accents and one of three fixed fractions below 1 for the TwentyPercent, FortyPercent and
        /// SixtyPercent variants.
        /// </summary>
        internal static void SetThemeFill(Style nStyle, int themeType, double percent)
        {
            nStyle.Pattern = BackgroundType.Solid;
            // The foreground is marked modified here, while the pattern relies on its own property
            // setter, with no separate flag call.
            nStyle.Modified(StyleModifyFlag.ForegroundColor);
            nStyle.InternalForegroundColor.SetColor(ColorType.Theme, themeType);
            nStyle.InternalForegroundColor.SetTint(percent);
        }
        /// <summary>
        /// Copies the normal font's size, name and family onto nStyle, forcing the Minor scheme
        /// whatever scheme the normal font uses. It then sets a theme font color with index
        /// themeType and marks it modified; the built-in callers pass 0 or 1.
        /// </summary>
        internal static void CopyFontWithThemeColor(Style nStyle, Style normalStyle, int themeType)
        {
            nStyle.Font.Size = normalStyle.Font.Size;
            nStyle.Font.CopyName(normalStyle.Font.Name, true, FontSchemeType.Minor);
            nStyle.Font.SetFontFamily(normalStyle.Font.GetFontFamily());
            nStyle.Font.SetCellColor(new CellColor2(false, ColorType.Theme, themeType));
            nStyle.Modified(StyleModifyFlag.FontColor);
        }

        #endregion  
    }
}
