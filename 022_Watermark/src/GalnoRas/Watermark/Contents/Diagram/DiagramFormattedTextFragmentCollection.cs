/*
 * Exposes the text of one diagram shape as a list of formatted fragments, and keeps the shape's
 * Aspose.Diagram text items in step when fragments are added or removed. The shape text is a flat
 * list of items. Each Cp item carries an IX that points to a row of the shape's Chars collection,
 * and the Txt runs after it take their character format from that row. The constructor walks the
 * list once and resolves each run's style from its own row, then the master shape's row, then a
 * cached common style. A style field is filled only while it is still empty, so earlier sources
 * win. AddChars and OnItemRemoving edit the text list and the Chars rows together, so that Cp
 * items and the rows with their IX stay paired.
 */
using System;
using System.Globalization;
using System.Xml;
using Aspose.Diagram;
using GalnoRas.Watermark.Exceptions;
using GalnoRas.Watermark.Search;
using Char = Aspose.Diagram.Char;
using Color = System.Drawing.Color;

namespace GalnoRas.Watermark.Contents.Diagram
{
    /// <summary>
    /// Represents collection of formatted (rich text) fragments of diagram shape text.
    /// </summary>
    public class DiagramFormattedTextFragmentCollection : FormattedTextFragmentCollection
    {
        /// <summary>
        /// Supplies the content passed to CharacterFactory, and the logger used when a Cp cannot be
        /// parsed.
        /// </summary>
        private readonly DiagramPage diagramPage;
        private readonly Aspose.Diagram.Shape shape;
        /// <summary>
        /// Built lazily by GetCommonTextStyle and then reused for every fragment; it is assigned
        /// nowhere else.
        /// </summary>
        private WatermarkStyle commonFontStyle;

        internal DiagramFormattedTextFragmentCollection(DiagramPage diagramPage, DiagramShape watermark)
            : base(FormattedTextFragmentCollectionType.UnlimitedFragments)
        {
            this.diagramPage = diagramPage;
            shape = watermark.GetShape();

            WatermarkStyle style;
            // IX of the Cp currently in force; runs that come before any Cp read row 0.
            var start = 0;
            foreach (var fragmentMeta in shape.Text.Value)
            {
                var fragment = fragmentMeta as Cp;
                if (fragment != null)
                {
                    // Every later Txt up to the next Cp is styled from the row with this IX.
                    start = GetTextFragmentIndex(fragment);
                }
                else
                {
                    var fragmentText = fragmentMeta as Txt;

                    if (fragmentText != null)
                    {
                        style = new WatermarkStyle();

                        // The shape's row is read first, then the master's row with the same IX; a
                        // value found earlier is kept.
                        GetTextFragmentStyles(shape.Chars, start, style);
                        if (shape.MasterShape != null)
                        {
                            GetTextFragmentStyles(shape.MasterShape.Chars, start, style);
                        }

                        style.Merge(GetCommonTextStyle());
                        GetItems().Add(new DiagramFormattedTextFragment(fragmentText, style));
                    }
                }
            }
        }

        /// <summary>
        /// Builds the fallback style shared by all runs and caches it. The sources are read in this
        /// order: the shape's text block background and text style, then the master's, then the
        /// first style sheet with ID 0. Each source only fills fields that are still empty.
        /// </summary>
        private WatermarkStyle GetCommonTextStyle()
        {
            if (commonFontStyle == null)
            {
                commonFontStyle = new WatermarkStyle();
                GetShapeStyles(shape.TextBlock, commonFontStyle);
                GetCharacterStyle(shape.TextStyle, commonFontStyle);

                if (shape.MasterShape != null)
                {
                    GetShapeStyles(shape.MasterShape.TextBlock, commonFontStyle);
                    GetCharacterStyle(shape.MasterShape.TextStyle, commonFontStyle);
                }

                foreach (Aspose.Diagram.StyleSheet t in shape.Diagram.StyleSheets)
                {
                    if (t.ID == 0)
                    {
                        GetCharacterStyle(t, commonFontStyle);
                        break;
                    }
                }
            }

            return commonFontStyle;
        }

        /// <summary>
        /// Removes the Txt and the Cp, Pp and Tp items directly before it, down to the previous
        /// item of another kind, but keeps a Cp that a later Txt still uses. A removed Cp also
        /// drops its character-style row. Walking downward
        /// keeps index j valid after each removal.
        /// </summary>
        internal override void OnItemRemoving(FormattedTextFragment fragment)
        {
            // remove as well related Cp and Pp items
            for (var i = 0; i < shape.Text.Value.Count; i++)
            {
                var item = shape.Text.Value[i];
                // The match is by reference, because the fragment wraps this exact Txt object;
                // runs with equal text elsewhere are not touched.
                if (ReferenceEquals(item, ((DiagramFormattedTextFragment) fragment).GetTxt()))
                {
                    shape.Text.Value.Remove(item);
                    // A later Txt before the next Cp still uses the preceding Cp and its row.
                    var shared = false;
                    // After the removal, slot i holds the item that followed the removed Txt, so
                    // the scan starts there and stops at the next Cp.
                    for (var n = i; n < shape.Text.Value.Count && !(shape.Text.Value[n] is Cp); n++)
                    {
                        if (shape.Text.Value[n] is Txt)
                        {
                            shared = true;
                            break;
                        }
                    }

                    for (var j = i - 1; j >= 0; j--)
                    {
                        if (!(shape.Text.Value[j] is Cp) && !(shape.Text.Value[j] is Pp) && !(shape.Text.Value[j] is Tp))
                        {
                            break;
                        }

                        var fragment2 = shape.Text.Value[j] as Cp;
                        if (fragment2 != null)
                        {
                            // A shared Cp is skipped, but the walk goes on, so Pp and Tp items in
                            // front of it are still removed.
                            if (shared)
                            {
                                continue;
                            }

                            // The row is looked up by the Cp's IX in the shape's own Chars; the
                            // master's rows are left as they are.
                            RemoveCharacterStyles(GetTextFragmentIndex(fragment2), shape.Chars);
                        }

                        shape.Text.Value.Remove(shape.Text.Value[j]);
                    }

                    // Only the first Txt that matches is handled.
                    break;
                }
            }
        }

        /// <summary>
        /// Inserts a new run before the Txt at position pos, counting Txt items only, and returns
        /// it. Items before the insertion point stay where they are. The new Cp and Txt are
        /// appended at the end of the list. Each original item after the point is then taken from
        /// itemIndex and appended again, so the tail moves behind the new run and its IX values are
        /// renumbered upward. Example: [Cp 0, Txt a, Txt b] with pos 1 becomes [Cp 0, a, Cp 1, new,
        /// Cp 2, b], where row 2 is a copy of row 0.
        /// </summary>
        internal override FormattedTextFragment AddChars(int pos, string text, Watermarks.Font font, Watermarks.Color textColor, Watermarks.Color backColor)
        {
            // index counts the Txt runs passed so far; itemIndex is the slot of the first item
            // that has not been moved yet.
            var index = 0;
            var itemIndex = 0;

            // Next free IX, which is one past the last Cp seen.
            var indexInText = 0;
            // Limits row searches in RemoveTextFragmentStyles to the original rows. This keeps
            // them from matching the new run's row, which may reuse an old IX, or rows that were
            // already renumbered and appended.
            var end = shape.Chars.Count - 1;

            DiagramFormattedTextFragment res = null;
            // The loop runs over the original count only. Moved items always come from itemIndex,
            // so items appended during the loop are not visited a second time.
            var count = shape.Text.Value.Count;
            var runIx = 0;
            var needsCp = false;
            for (var k = 0; k < count; k++)
            {
                // Fires when exactly pos Txt items have been passed, so the new run lands ahead of
                // item k.
                if (res == null && index == pos)
                {
                    // IX of the row used by the run being split, which is needed to re-point that
                    // run's remaining text after the insertion.
                    runIx = Math.Max(indexInText - 1, 0);
                    if (indexInText == 0 && pos > 0)
                    {
                        // Runs before any Cp use row 0, so the new row takes the next IX.
                        indexInText = 1;
                    }

                    res = InsertFormattedTextFragment(indexInText, text, font, textColor, backColor);
                    indexInText++;
                    // Without its own Cp, a Txt that follows would take the new run's row.
                    needsCp = true;
                }

                if (res != null)
                {
                    // after insertion of formatted text fragment, remove all original Cp & Txt and add them back to the end
                    var item = shape.Text.Value[itemIndex];
                    // Removing at the fixed itemIndex slides the next original item into that slot
                    // for the next iteration.
                    shape.Text.Value.Remove(item);
                    // Only Txt and Cp items are appended again.
                    if (item is Txt || item is Cp)
                    {
                        if (item is Cp)
                        {
                            needsCp = false;
                            var textFragmentIndex = GetTextFragmentIndex(item);
                            // Moves the old row to the new IX; end shrinks along with the list, so
                            // later searches stay on rows not yet moved.
                            RemoveTextFragmentStyles(textFragmentIndex, indexInText, ref end);
                            item = new Cp(indexInText); // for shifted index in the original text fragment
                            indexInText++;
                        }
                        else if (needsCp)
                        {
                            // The run had no own Cp, so it gets one keeping the row it used before.
                            if (pos > 0)
                            {
                                // Runs before the insertion still use row runIx, so that row is
                                // copied rather than moved.
                                CopyTextFragmentStyles(runIx, indexInText);
                            }
                            else
                            {
                                // With pos 0, no earlier run uses that row, so it is renumbered in
                                // place.
                                RemoveTextFragmentStyles(runIx, indexInText, ref end);
                            }

                            shape.Text.Value.Add(new Cp(indexInText));
                            indexInText++;
                            needsCp = false;
                        }

                        shape.Text.Value.Add(item);
                    }
                }
                else
                {
                    if (shape.Text.Value[k] is Txt)
                    {
                        index++;
                    }
                    else if (shape.Text.Value[k] is Cp)
                    {
                        indexInText = GetTextFragmentIndex(shape.Text.Value[k]) + 1;
                    }

                    itemIndex++;
                }
            }

            // When pos is at or past the number of runs, the new run is appended at the end with
            // IX one past the last Cp, or 0 if there is no Cp.
            if (res == null)
            {
                res = InsertFormattedTextFragment(indexInText, text, font, textColor, backColor);
            }

            return res;
        }

        /// <summary>
        /// Appends a Cp with startIndex and the new Txt to the end of the text list. It then adds a
        /// Chars row built from the font and text color, and reads the fragment's style back from
        /// that row and the text block.
        /// </summary>
        private DiagramFormattedTextFragment InsertFormattedTextFragment(int startIndex, string text, Watermarks.Font font, Watermarks.Color textColor, Watermarks.Color backColor)
        {
            var pp = new Cp(startIndex);
            var txt = new Txt(text);

            shape.Text.Value.Add(pp);
            shape.Text.Value.Add(txt);

            var ch = CharacterFactory.CreateCharacterStyle(startIndex, font, textColor, diagramPage.GetContent2());
            // The background is written to the shape's text block, so it applies to every run of
            // the shape.
            if (!backColor.IsEmpty)
            {
                shape.TextBlock.TextBkgnd.Value = ColorConverter.ToDiagramColorString(backColor);
            }

            shape.Chars.Add(ch);

            var style = new WatermarkStyle();
            GetCharacterStyle(ch, style);
            GetShapeStyles(shape.TextBlock, style);

            return new DiagramFormattedTextFragment(txt, style);
        }

        /// <summary>
        /// Takes out the first row with IX ix among indexes 0 to lastIndex, decrementing lastIndex
        /// as the list shrinks. If no such row exists, it starts from a blank row. Missing values
        /// are then filled from the master's row ix, the first row of the shape's and the master's
        /// text style, and the ID 0 style sheet. Finally the row is re-added with IX newIndex.
        /// </summary>
        private void RemoveTextFragmentStyles(int ix, int newIndex, ref int lastIndex)
        {
            Char c = null;
            for (var i = 0; i <= lastIndex; i++)
            {
                if (shape.Chars[i].IX == ix)
                {
                    c = shape.Chars[i];
                    break;
                }
            }

            if (c == null)
            {
                c = new Char();
            }
            else
            {
                shape.Chars.Remove(c);
                lastIndex -= 1;
            }

            if (shape.MasterShape != null)
            {
                CopyMissingCharacterStyles(shape.MasterShape.Chars, ix, c);
            }

            if (shape.TextStyle != null && shape.TextStyle.Chars.Count > 0)
            {
                CopyMissingCharacterStyles(shape.TextStyle.Chars[0], c);
            }

            if (shape.MasterShape != null && shape.MasterShape.TextStyle != null &&
                shape.MasterShape.TextStyle.Chars.Count > 0)
            {
                CopyMissingCharacterStyles(shape.MasterShape.TextStyle.Chars[0], c);
            }

            foreach (Aspose.Diagram.StyleSheet ss in shape.Diagram.StyleSheets)
            {
                if (ss.ID == 0)
                {
                    if (ss.Chars.Count > 0)
                    {
                        CopyMissingCharacterStyles(ss.Chars[0], c);
                    }

                    break;
                }
            }

            c.IX = newIndex;
            // A negative FontScale is treated as unset and replaced by 1.
            if (c.FontScale.Value < 0)
            {
                c.FontScale.Value = 1;
            }

            shape.Chars.Add(c);
        }

        /// <summary>
        /// Adds a row with IX newIndex built from the row with IX ix and the master's row, which
        /// both stay in place for the runs that still use IX ix.
        /// </summary>
        private void CopyTextFragmentStyles(int ix, int newIndex)
        {
            var source = GetCharacterStyles(ix, shape.Chars);
            var c = new Char();
            if (source != null)
            {
                CopyMissingCharacterStyles(source, c);
                // FontScale is copied here because CopyMissingCharacterStyles does not carry it
                // over.
                c.FontScale.Value = source.FontScale.Value;
            }

            if (shape.MasterShape != null)
            {
                CopyMissingCharacterStyles(shape.MasterShape.Chars, ix, c);
            }

            c.IX = newIndex;
            if (c.FontScale.Value < 0)
            {
                c.FontScale.Value = 1;
            }

            shape.Chars.Add(c);
        }

        private void CopyMissingCharacterStyles(CharCollection chars, int ix, Char target)
        {
            var source = GetCharacterStyles(ix, chars);
            if (source != null)
            {
                CopyMissingCharacterStyles(source, target);
            }
        }

        /// <summary>
        /// Fills only the fields of target that are still unset: an empty font name or color, a
        /// negative font id or size, or undefined strike flags. Style bits are OR'd, so bold,
        /// italic or underline from either row are kept.
        /// </summary>
        private static void CopyMissingCharacterStyles(Char source, Char target)
        {
            var c = target;
            if (string.IsNullOrEmpty(c.FontName.Value))
            {
                c.FontName.Value = source.FontName.Value;
            }

            if (target.Font.Value < 0)
            {
                target.Font.Value = source.Font.Value;
            }

            target.Style.Value |= source.Style.Value;
            if (string.IsNullOrEmpty(target.Color.Value))
            {
                target.Color.Value = source.Color.Value;
            }

            if (target.Strikethru.Value == BOOL.Undefined)
            {
                target.Strikethru.Value = source.Strikethru.Value;
            }

            if (target.DoubleStrikethrough.Value == BOOL.Undefined)
            {
                target.DoubleStrikethrough.Value = source.DoubleStrikethrough.Value;
            }

            if (target.Size.Value < 0)
            {
                target.Size.Value = source.Size.Value;
            }
        }

        /// <summary>
        /// Returns the first row whose IX equals ix, or null if there is none. temp holds the
        /// previous row, so a match is returned once the next row is read, or after the loop when
        /// the match is the last row.
        /// </summary>
        private static Char GetCharacterStyles(int ix, CharCollection chars)
        {
            Char temp = null, result = null;
            foreach (Char c in chars)
            {
                if (temp != null && temp.IX == ix)
                {
                    result = temp;
                    break;
                }

                temp = c;
                if (temp.IX == ix)
                {
                    result = temp;
                }
            }

            return result;
        }

        private static void RemoveCharacterStyles(int ix, CharCollection chars)
        {
            var chr = GetCharacterStyles(ix, chars);
            if (chr != null)
            {
                chars.Remove(chr);
            }
        }

        /// <summary>
        /// Reads the IX attribute of the first XML node in the item's value. For example, a value
        /// of &lt;cp IX='2'/&gt; yields 2, parsed with the invariant culture.
        /// </summary>
        private int GetTextFragmentIndex(FormatTxt format)
        {
            // With no XmlResolver set, external resources are not resolved while the value is
            // loaded.
            var doc = new XmlDocument { XmlResolver = null };
            doc.LoadXml(format.Value);

            var rootElement = doc.FirstChild;
            if (rootElement != null && rootElement.Attributes != null)
            {
                var index = int.Parse(rootElement.Attributes["IX"].Value, CultureInfo.InvariantCulture);
                return index;
            }

            // The error is logged before the throw, so the failure reaches the content's logger.
            var ex = new UnexpectedDocumentStructureException();
            diagramPage.GetContent2().GetLogger().Error(ex, "Unexpected Cp format");
            throw ex;
        }

        /// <summary>
        /// A null sheet is skipped. Otherwise the sheet's first row and text block are read, and
        /// then the method recurses into the sheet's own TextStyle, so the inherited chain is
        /// walked until a sheet has none.
        /// </summary>
        private void GetCharacterStyle(Aspose.Diagram.StyleSheet ss, WatermarkStyle style)
        {
            if (ss != null)
            {
                if (ss.Chars.Count > 0)
                {
                    GetCharacterStyle(ss.Chars[0], style);
                }

                GetShapeStyles(ss.TextBlock, style);
                GetCharacterStyle(ss.TextStyle, style);
            }
        }

        private void GetShapeStyles(TextBlock textBlock, WatermarkStyle style)
        {
            if (!style.TextBackground.HasValue)
            {
                // The text background is stored as a palette index plus one; see GetColor.
                style.TextBackground = GetColor(textBlock.TextBkgnd, true);
            }
        }

        private void GetTextFragmentStyles(CharCollection chars, int ix, WatermarkStyle style)
        {
            var fragmentChar = GetCharacterStyles(ix, chars);
            if (fragmentChar != null)
            {
                GetCharacterStyle(fragmentChar, style);
            }
        }

        /// <summary>
        /// Each field is set only while it is still empty, so the first source passed in wins.
        /// </summary>
        private void GetCharacterStyle(Char source, WatermarkStyle style)
        {
            // get style from text fragment
            if (style.FontName == null)
            {
                if (!string.IsNullOrEmpty(source.FontName.Value))
                {
                    style.FontName = source.FontName.Value;
                }
                else if (source.Font.Value >= 0)
                {
                    // Falls back to the entry in the diagram's font table whose ID matches; there
                    // is no break, so the last match wins.
                    foreach (Aspose.Diagram.Font fdsFont in shape.Diagram.Fonts)
                    {
                        if (fdsFont.ID == source.Font.Value)
                        {
                            style.FontName = fdsFont.Name;
                        }
                    }
                }
            }

            if (!style.FontSize.HasValue)
            {
                if (source.Size.Value > 0 && source.Size.Value < double.MaxValue)
                {
                    // Sizes are stored in diagram units and converted to pixels here; zero,
                    // negative and double.MaxValue sizes are ignored.
                    style.FontSize = (float)UnitConverter.ConvertDiagramCoordinatesToPixels(source.Size.Value);
                }
            }

            // int.MinValue marks the style as unset. Bits 1, 2 and 4 mean bold, italic and
            // underline, so a value of 5 gives bold and underlined text.
            if ((int)source.Style.Value != int.MinValue)
            {
                if (!style.IsBold.HasValue)
                {
                    style.IsBold = ((int)source.Style.Value & 1) != 0;
                }

                if (!style.IsItalic.HasValue)
                {
                    style.IsItalic = ((int)source.Style.Value & 2) != 0;
                }

                if (!style.IsUnderline.HasValue)
                {
                    style.IsUnderline = ((int)source.Style.Value & 4) != 0;
                }
            }

            if (!style.IsStrikethrough.HasValue && source.Strikethru.Value != BOOL.Undefined)
            {
                style.IsStrikethrough = source.Strikethru.Value == BOOL.True;
            }

            if (!style.IsDoubleStrikethrough.HasValue && source.DoubleStrikethrough.Value != BOOL.Undefined)
            {
                style.IsDoubleStrikethrough = source.DoubleStrikethrough.Value == BOOL.True;
            }

            if (!style.TextForeground.HasValue)
            {
                style.TextForeground = GetColor(source.Color);
            }
        }

        private Watermarks.Color? GetColor(ColorValue colorValue)
        {
            return GetColor(colorValue, false);
        }

        /// <summary>
        /// Returns null for an empty value or a palette index that matches no entry. A decimal
        /// value is a palette index. With convertWithPlusOne the stored value is one higher, so "3"
        /// finds entry IX 2 and "0" gives Color.Empty. Any other value is read as hex after
        /// dropping "#", so "#FF8000" gives RGB FF8000 with alpha forced to 255.
        /// </summary>
        private Watermarks.Color? GetColor(ColorValue colorValue, bool convertWithPlusOne)
        {
            if (string.IsNullOrEmpty(colorValue.Value))
                return null;

            if (int.TryParse(colorValue.Value, out var index))
            {
                if (convertWithPlusOne)
                {
                    index--;
                    if (index < 0)
                        return Watermarks.Color.Empty;
                }

                foreach (ColorEntry entry in shape.Diagram.Colors)
                {
                    if (entry.IX == index)
                    {
                        return ColorConverter.ToWatermarkColor(entry.Color);
                    }
                }
            }
            else if (int.TryParse(colorValue.Value.Replace("#", string.Empty), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out index))
            {
                return ColorConverter.ToWatermarkColor(Color.FromArgb(255, Color.FromArgb(index)));
            }

            return null;
        }
    }
}
