/*
 * Lays text out in vertical columns and draws it. Characters stack down a column from `top` until
 * the available height is used, then layout moves to a new column to the left (RightToLeft) or to
 * the right. The layout methods append TextStyleSettings entries to a shared ArrayList and move a
 * shared float[] cursor: index 0 is the y along the column, 1 the column's x, 2 the width used by
 * all columns, and 3 the longest column length seen. BuildParagraphRuns emits LineMarker and
 * ParagraphMarker entries that ApplyLineAlignment consumes to give each column its x and its
 * alignment offset, and DrawSegments paints the entries. MeasureTextBlock estimates the block size
 * with a uniform cell, while MeasureRotatedText and DrawRotatedText handle text drawn at an angle
 * through a StringFormat.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;

internal partial struct ShapeGeometry
{
    /// <summary>
    /// Gives each character of the match its own column. For every character the column x is moved
    /// one charSize.Width (left for RightToLeft, right otherwise) before the segment is recorded, y
    /// is reset to startY, and the width in position[2] grows by one char width. For example, with
    /// width 12, position[1] = 100, left-to-right and a 3-character match, the segments sit at x
    /// 112, 124 and 136, and position[2] grows by 36.
    /// </summary>
    private static void AddCharacterRuns(Match match, SizeF charSize, Aspose.Cells.TextDirectionType direction, float startY, ArrayList segments, float[] position)
    {
        for (int index = 0; index < match.Length; index++)
        {
            string text = match.Value.Substring(index, 1);

            if (direction == Aspose.Cells.TextDirectionType.RightToLeft)
            {
                position[1] -= charSize.Width;
            }
            else
            {
                position[1] += charSize.Width;
            }
            // Every character restarts at startY, so none of them stacks below another within a
            // column.
            position[0] = startY;

            TextStyleSettings segment = new TextStyleSettings();
            segment.Text = text;
            // Width and Height of a segment hold its x and y coordinates, not its size.
            segment.Width = position[1];
            segment.Height = position[0];
            segments.Add(segment);
            position[2] += charSize.Width;
        }
    }

    /// <summary>
    /// Records every character of the match at the same point (position[1], startY) with one shared
    /// LeftPadding. The cursor is not advanced here, so the whole run occupies a single spot.
    /// </summary>
    private static void CreateRunSegments(RenderContext context, Match match, Aspose.Cells.Drawing.Texts.FontSettingCollection fontSettings, Aspose.Cells.TextDirectionType direction, float startY, ArrayList segments, float[] position)
    {
        float lineWidth = 0f;
        // When earlier segments exist, the column width comes from the last entry's LeftPadding. A
        // trailing ParagraphMarker is removed so this run continues that paragraph instead of
        // following its end marker.
        if (0 < segments.Count)
        {
            TextStyleSettings last = (TextStyleSettings)segments[segments.Count - 1];
            lineWidth = last.LeftPadding;
            if (ParagraphMarker == last.Text)
            {
                segments.Remove(last);
            }
        }
        else
        {
            // With no earlier segments, the width is measured from a fixed StringTable string in
            // the font that applies to the match's first character.
            int settingIndex = 0;
            Aspose.Cells.FontSetting setting;
            Font font;
            // A fresh counter of 0 makes FindFontSetting scan the collection from its start.
            setting = FindFontSetting(fontSettings, match.Index, ref settingIndex);
            font = DrawingUtils.ResolveFont(match.Value.Substring(0, 1), setting.Font, null, null);
            lineWidth = ToCeilingInt(context.MeasureString5(StringTable.xjd(-300958100), font, new PointF(), new StringFormat(StringFormat.GenericTypographic)).Width);
        }

        for (int index = 0; index < match.Length; index++)
        {
            position[0] = startY;

            TextStyleSettings segment = new TextStyleSettings();
            segment.Text = match.Value.Substring(index, 1);
            segment.Width = position[1];
            segment.Height = position[0];
            segment.LeftPadding = lineWidth;
            segments.Add(segment);
        }
    }

    /// <summary>
    /// Lays out text in a single font down the current column and wraps to new columns when the
    /// height runs out. `lineStart` marks the first segment of the column that is still open, and
    /// `lineLength` carries that column's length in and out. The return value adds the measured
    /// height of each character per loop pass, including passes repeated after a wrap.
    /// </summary>
    private static float LayoutLineWords(RenderContext context, string text, ref float lineLength, out int lineStart, Font font, bool antiAlias, float top, float height, SizeF charSize, Aspose.Cells.TextDirectionType direction, ArrayList segments, Aspose.Cells.TextAlignmentType alignment, float[] position)
    {
        lineStart = segments.Count;
        if (string.IsNullOrEmpty(text))
        {
            return 0;
        }
        // A word that overflows can be carried to the next column only when the segment just
        // before this call is a space. The flag is cleared after one carry, so at most one word
        // per call is moved.
        bool previousIsSpace = false;
        if (0 < segments.Count)
        {
            TextStyleSettings last = (TextStyleSettings)segments[segments.Count - 1];
            if (' ' == last.Text[0])
            {
                previousIsSpace = true;
            }
        }

        // `wordLength` counts consecutive characters accepted by CharClassifier.ahah, and
        // `spaceCount` counts consecutive spaces. Both counts include the current character.
        int wordLength = 0, spaceCount = 0;
        float totalHeight = 0f, advance;
        for (int index = 0; index < text.Length; index++)
        {
            string ch = text.Substring(index, 1);

            SizeF size = context.MeasureString8(ch, font);
            totalHeight += size.Height;
            // By default the overflow test uses the uniform cell height. Characters accepted by
            // CharClassifier.ahai use their anti-aliased measured width instead, and that value is
            // also stored as the segment's OffsetY.
            advance = charSize.Height;
            if (CharClassifier.ahai(ch[0]))
            {
                size.Height = DrawingUtils.MeasureTextAntiAlias(context, antiAlias, ch, font).Width;
                advance = size.Height;
            }

            if (CharClassifier.ahah(ch[0]))
            {
                wordLength++;
            }
            else
            {
                wordLength = 0;
            }
            if (' ' == ch[0])
            {
                spaceCount++;
            }
            else
            {
                spaceCount = 0;
            }

            // A character overflows when it would pass top + height. The `position[0] != top` test
            // lets a character taller than the whole column still be placed in an empty column, so
            // the loop cannot re-wrap the same character forever.
            if (position[0] + advance > top + height && position[0] != top)
            {
                // reset the position.
                if (direction == Aspose.Cells.TextDirectionType.RightToLeft)
                {
                    position[1] -= charSize.Width;
                }
                else
                {
                    position[1] += charSize.Width;
                }
                // The cursor moves to the next column before deciding how to handle the
                // overflowing character.
                position[0] = top;

                // An overflowing space ends the layout. Spaces already placed in this run are
                // subtracted from lineLength, though their segments stay. For example, with
                // spaceCount = 3 the two earlier spaces remove 2 * charSize.Height. The break
                // leaves the rest of the text unplaced.
                if (' ' == ch[0])
                {
                    lineLength = lineLength - charSize.Height * (spaceCount - 1);
                    position[2] += charSize.Width;
                    break;
                }
                // Moves the partial word to the new column. Take "abc" with 'c' at index 7
                // overflowing: wordLength is 3 and 'a' and 'b' are placed. index becomes 4, so the
                // loop's ++ resumes at 'a'. wordLength drops to 2, and those two segments and 2 *
                // charSize.Height of length are removed.
                if (0 < wordLength & previousIsSpace)
                {
                    index = index - wordLength;
                    wordLength--;
                    segments.RemoveRange(segments.Count - wordLength, wordLength);
                    lineLength = lineLength - wordLength * charSize.Height;
                    previousIsSpace = false;
                }
                else
                {
                    // Breaking inside a word: `remaining` is the space the unplaced characters
                    // need. If it is shorter than the finished column, the new column starts lower
                    // for Center or Right alignment. For example, lineLength 100 with 3 characters
                    // of 20 left gives an offset of 20 for Center and 40 for Right.
                    float remaining = (text.Length - index) * charSize.Height;
                    if (alignment == Aspose.Cells.TextAlignmentType.Center && remaining < lineLength)
                    {
                        position[0] = position[0] + (lineLength - remaining) / 2;
                    }
                    else if (alignment == Aspose.Cells.TextAlignmentType.Right && remaining < lineLength)
                    {
                        position[0] = position[0] + (lineLength - remaining);
                    }

                    // Steps back so the loop's ++ retries the same character at the top of the new
                    // column.
                    index--;
                }

                wordLength = 0;
                position[2] += charSize.Width;
                // position[3] keeps the longest column so callers can size the block.
                if (lineLength > position[3])
                {
                    position[3] = lineLength;
                }
                // Aligns the column that was just closed (segments from lineStart on) inside
                // top..top+height, then opens a new column.
                AlignTrailingSegments(alignment, segments, lineStart, top, height, lineLength, position);
                lineStart = segments.Count;
                lineLength = 0;
            }
            else
            {
                // OffsetX and OffsetY keep the measured glyph size that DrawSegments uses to
                // center and rotate the character.
                TextStyleSettings segment = new TextStyleSettings();
                segment.Text = ch;
                segment.Width = position[1];
                segment.Height = position[0];
                segment.OffsetX = size.Width;
                segment.OffsetY = size.Height;
                segment.Font = font;
                segments.Add(segment);

                // The y cursor and lineLength always advance by the uniform cell height, even when
                // the overflow test used the ahai width.
                position[0] += charSize.Height;
                lineLength = lineLength + charSize.Height;
            }
        }

        // Records the length of the last, still open column. That column is not aligned here.
        if (lineLength > position[3])
        {
            position[3] = lineLength;
        }
        return totalHeight;
    }

    /// <summary>
    /// Multi-font version of LayoutLineWords for one paragraph. `startIndex` is the offset of
    /// `text` within the text that the FontSettingCollection describes. Each character advances by
    /// its own measured height. Columns step by the widest glyph in the text, and when `wrap` is
    /// false everything stays in one column. Returns the length of the last column.
    /// </summary>
    private static float LayoutParagraphWords(RenderContext context, string text, int startIndex, ref float lineLength, out int lineStart, Aspose.Cells.Drawing.Texts.FontSettingCollection fontSettings, bool antiAlias, float top, float height, SizeF charSize, Aspose.Cells.TextDirectionType direction, ArrayList segments, Aspose.Cells.Drawing.Texts.TextParagraph paragraph, float[] position, bool wrap)
    {
        lineStart = segments.Count;
        if (string.IsNullOrEmpty(text))
        {
            return 0;
        }

        bool previousIsSpace = false;
        if (0 < segments.Count)
        {
            TextStyleSettings last = (TextStyleSettings)segments[segments.Count - 1];
            if (' ' == last.Text[0])
            {
                previousIsSpace = true;
            }
        }

        int wordLength = 0, index;
        int spaceCount = 0;
        // Holds the length of the column closed by the most recent break, used when that column is
        // aligned later.
        float previousLineLength = lineLength;
        float totalLength = 0f;
        int settingIndex = 0;
        // First pass: resolve each character's font once and find the widest measurement among
        // non-whitespace characters. That width becomes the column step; if every character is
        // whitespace, charSize is used instead.
        Font[] fonts = new Font[text.Length];
        SizeF maxSize = SizeF.Empty;
        for (int i = 0; i < text.Length; i++)
        {
            string current = text.Substring(i, 1);
            // The shared settingIndex makes FindFontSetting resume where it left off, which works
            // because character indices only increase in this loop.
            Aspose.Cells.FontSetting setting = FindFontSetting(fontSettings, startIndex + i, ref settingIndex);
            Font charFont = DrawingUtils.ResolveFont(current, setting.Font, null, null);
            fonts[i] = charFont;
            if (!char.IsWhiteSpace(current[0]) && current[0] != '\n')
            {
                SizeF measured = context.MeasureString8(current, charFont);
                if (measured.Width > maxSize.Width)
                {
                    maxSize = measured;
                }
            }
        }
        if (maxSize == SizeF.Empty)
        {
            maxSize = charSize;
        }
        // `pendingAlign` defers aligning a closed column until the first character of the next
        // column is placed. If no character follows in this call, that column is not aligned here.
        bool pendingAlign = false;
        for (index = 0; index < text.Length; index++)
        {
            string ch = text.Substring(index, 1);

            Font charFont = fonts[index];

            // The measurement reuses the font resolved in the first pass.
            SizeF size = context.MeasureString8(ch, charFont);
            // `totalLength` adds the measured width for characters accepted by CharClassifier.ahaf
            // (other than newline and the character with code 12290) and the height for all
            // others.
            if (('\n' != ch[0]) && (12290 != ch[0]) && CharClassifier.ahaf(ch[0]))
            {
                totalLength += size.Width;
            }
            else
            {
                totalLength += size.Height;
            }

            // The advance starts as the measured height. For CharClassifier.ahai characters it is
            // replaced by the anti-aliased width, which also becomes the segment's OffsetY.
            float advance = size.Height;
            if (CharClassifier.ahai(ch[0]))
            {
                size.Height = DrawingUtils.MeasureTextAntiAlias(context, antiAlias, ch, charFont).Width;
                advance = size.Height;
            }

            if (CharClassifier.ahah(ch[0]))
            {
                wordLength++;
            }
            else
            {
                wordLength = 0;
            }
            if (' ' == ch[0])
            {
                spaceCount++;
            }
            else
            {
                spaceCount = 0;
            }

            // Same overflow rule as LayoutLineWords, gated by `wrap`. The non-short-circuit &
            // evaluates both sides, which is harmless because neither has side effects.
            if ((position[0] + advance > top + height && !(position[0] == top)) & wrap)
            {
                // Columns step by the widest glyph found in the first pass, so mixed font sizes do
                // not overlap across columns.
                if (direction == Aspose.Cells.TextDirectionType.RightToLeft)
                {
                    position[1] -= maxSize.Width;
                }
                else
                {
                    position[1] += maxSize.Width;
                }
                position[0] = top;

                // An overflowing space ends the paragraph layout, as in LayoutLineWords. Earlier
                // spaces in the run are subtracted from lineLength, and the rest of the text stays
                // unplaced.
                if (' ' == ch[0])
                {
                    lineLength = lineLength - charSize.Height * (spaceCount - 1);
                    position[2] = position[2] + charSize.Width;
                    break;
                }
                // Carries the partial word to the new column by rewinding `index` to the word's
                // first character and removing the segments already placed for it.
                if (0 < wordLength & previousIsSpace)
                {
                    index = index - wordLength;
                    wordLength--;
                    segments.RemoveRange(segments.Count - wordLength, wordLength);
                    lineLength = lineLength - wordLength * charSize.Height;
                    previousIsSpace = false;
                }
                else
                {
                    // The starting offset for a mid-word break compares the unplaced characters,
                    // at the uniform height, with the closed column, using the alignment that
                    // paragraph.cfgb() returns.
                    float remaining = 0f;
                    remaining = (text.Length - index) * charSize.Height;
                    if (paragraph.cfgb() == Aspose.Cells.TextAlignmentType.Center && remaining < lineLength)
                    {
                        position[0] = position[0] + (lineLength - remaining) / 2;
                    }
                    else if (paragraph.cfgb() == Aspose.Cells.TextAlignmentType.Right && remaining < lineLength)
                    {
                        position[0] = position[0] + (lineLength - remaining);
                    }

                    index--;
                }

                wordLength = 0;
                // The closed column is aligned later, in the else branch below, once the next
                // character is about to be placed.
                pendingAlign = true;
                position[2] = position[2] + charSize.Width;
                if (lineLength > position[3])
                {
                    position[3] = lineLength;
                }
                // An empty column does not overwrite the length of the last non-empty one, so the
                // deferred alignment still sees a real length.
                if (lineLength > 0f)
                {
                    previousLineLength = lineLength;
                }
                lineLength = 0f;
            }
            else
            {
                if (pendingAlign)
                {
                    pendingAlign = false;
                    // Aligns the segments from lineStart (the column closed at the previous break)
                    // with paragraph.AlignmentType, then starts the new column's range at the
                    // current end.
                    AlignTrailingSegments(paragraph.AlignmentType, segments, lineStart, top, height, previousLineLength, position);
                    lineStart = segments.Count;
                }

                TextStyleSettings segment = new TextStyleSettings();
                segment.Text = ch;
                segment.Width = position[1];
                segment.Height = position[0];
                segment.OffsetX = size.Width;
                segment.OffsetY = size.Height;
                segment.Font = fonts[index];
                segments.Add(segment);
                // Unlike LayoutLineWords, the cursor advances by this character's own measured
                // height.
                position[0] += size.Height;
                lineLength = lineLength + size.Height;
            }
        }

        if (lineLength > position[3])
        {
            position[3] = lineLength;
        }
        // Only the last column's length is returned. The longest column is kept in position[3].
        return lineLength;
    }

    /// <summary>
    /// Lays out one paragraph without touching the x cursor. Characters are placed down the column
    /// at position[0]. At every column break a LineMarker entry is appended, and a ParagraphMarker
    /// entry closes the paragraph unless the layout stopped on a space. Each marker's LeftPadding
    /// carries the width of the column it closes, and each character's Indent holds its advance.
    /// ApplyLineAlignment later reads both to set x positions and alignment.
    /// </summary>
    private static void BuildParagraphRuns(RenderContext context, string text, int startIndex, Aspose.Cells.Drawing.Texts.FontSettingCollection fontSettings, bool antiAlias, float top, float height, SizeF charSize, Aspose.Cells.TextDirectionType direction, ArrayList segments, Aspose.Cells.Drawing.Texts.TextParagraph paragraph, float[] position, bool wrap)
    {
        if (string.IsNullOrEmpty(text))
        {
            return;
        }
        int segmentStart = segments.Count;
        float lineWidth = 0;
        bool previousIsSpace = false;
        // A trailing ParagraphMarker is removed so this paragraph continues the previous column
        // and inherits that column's width. After a LineMarker, the space check looks at the entry
        // before the marker.
        if (0 < segments.Count)
        {
            int offset = 1;
            TextStyleSettings last = (TextStyleSettings)segments[segments.Count - 1];
            if (ParagraphMarker == last.Text)
            {
                lineWidth = last.LeftPadding;
                segments.Remove(last);
                segmentStart--;
            }
            else if (LineMarker == last.Text)
            {
                offset = 2;
            }

            last = (TextStyleSettings)segments[segments.Count - offset];
            if (' ' == last.Text[0])
            {
                previousIsSpace = true;
            }
        }
        // Unlike LayoutParagraphWords, lineLength starts at zero here rather than being passed in
        // by the caller.
        int wordLength = 0, spaceCount = 0;
        float lineLength = 0f;
        bool lineBroken = false;
        int settingIndex = 0;
        // One typographic format is reused for every character measurement in this call.
        StringFormat format = new StringFormat(StringFormat.GenericTypographic);
        for (int index = 0; index < text.Length; index++)
        {
            TextStyleSettings removed;
            string ch = text.Substring(index, 1);
            // Fonts come from the settings covering startIndex + index, scanned forward with a
            // shared counter.
            Aspose.Cells.FontSetting setting = FindFontSetting(fontSettings, startIndex + index, ref settingIndex);

            Font charFont = DrawingUtils.ResolveFont(ch, setting.Font, null, null);
            SizeF size = context.MeasureString5(ch, charFont, new PointF(), format);

            // The column width for this character is the height of a fixed StringTable string in
            // its font. The width is then set equal to that height.
            SizeF lineSize = context.MeasureString8(StringTable.xjd(-300958100), charFont);
            lineSize.Width = lineSize.Height;

            // Most characters advance by that line height. Characters accepted by
            // CharClassifier.ahaf (other than newline) advance by their measured width instead.
            float advance = lineSize.Height;
            if ('\n' != ch[0] && CharClassifier.ahaf(ch[0]))
            {
                advance = size.Width;
            }
            // Both the column width and the advance are passed through ToCeilingInt so that
            // columns and steps use whole units.
            lineSize.Width = (float)ToCeilingInt(lineSize.Width);
            advance = ToCeilingInt(advance);

            if (CharClassifier.ahah(ch[0]))
            {
                wordLength++;
            }
            else
            {
                wordLength = 0;
            }
            // The character with code 12288 is counted as a space here, alongside ' '.
            if (' ' == ch[0] || 12288 == ch[0])
            {
                spaceCount++;
            }
            else
            {
                spaceCount = 0;
            }

            // Overflow test as in the other layout methods, gated by `wrap`. Only y is reset,
            // because x is assigned later from the markers.
            if ((position[0] + advance > top + height && !(position[0] == top)) & wrap)
            {
                // reset the position.
                position[0] = top;

                // An overflowing space ends the paragraph. spaceCount is reduced to the number of
                // spaces already placed, and those trailing segments and their Indent are removed.
                // For example, if the third space overflows, the last two segments go. A
                // LineMarker then closes the column.
                if (' ' == ch[0] || 12288 == ch[0])
                {
                    spaceCount--;
                    int removeStart = segments.Count - spaceCount;
                    for (int k = removeStart; k < segments.Count; k++)
                    {
                        removed = (TextStyleSettings)segments[k];
                        lineLength -= removed.Indent;
                    }
                    segments.RemoveRange(removeStart, spaceCount);
                    TextStyleSettings breakMarker = new TextStyleSettings();
                    breakMarker.Text = LineMarker;
                    breakMarker.LeftPadding = lineWidth;
                    segments.Add(breakMarker);
                    lineBroken = true;
                    break;
                }
                // Carries the partial word to the next column. The removed segments' Indent values
                // are subtracted so lineLength matches what remains.
                if (0 < wordLength & previousIsSpace)
                {
                    index = index - wordLength;
                    wordLength--;

                    for (int k = segments.Count - wordLength; k < segments.Count; k++)
                    {
                        TextStyleSettings wordSegment;
                        wordSegment = (TextStyleSettings)segments[k];
                        lineLength -= wordSegment.Indent;
                    }
                    segments.RemoveRange(segments.Count - wordLength, wordLength);
                    previousIsSpace = false;
                }
                else
                {
                    // For a mid-word break, the unplaced characters are sized at this character's
                    // line height, and the new column may start lower for Center or Right
                    // alignment.
                    float remaining = 0f;
                    remaining = (text.Length - index) * lineSize.Height;
                    if (paragraph.AlignmentType == Aspose.Cells.TextAlignmentType.Center && remaining < lineLength)
                    {
                        position[0] = position[0] + (lineLength - remaining) / 2;
                    }
                    else if (paragraph.AlignmentType == Aspose.Cells.TextAlignmentType.Right && remaining < lineLength)
                    {
                        position[0] = position[0] + (lineLength - remaining);
                    }

                    // Steps back so the current character is retried in the new column.
                    index--;
                }
                wordLength = 0;

                // Closes the column with a LineMarker that records its width.
                TextStyleSettings marker = new TextStyleSettings();
                marker.Text = LineMarker;
                marker.LeftPadding = lineWidth;
                segments.Add(marker);

                // The next column's width starts from the current character's line height.
                lineWidth = lineSize.Width;
                lineLength = 0f;
            }
            else
            {
                // Newlines do not widen the column. Other characters raise the width to the
                // largest line height seen in it.
                if ((ch[0] != '\n') && (lineSize.Width > lineWidth))
                {
                    lineWidth = lineSize.Width;
                }

                TextStyleSettings segment = new TextStyleSettings();
                segment.Text = ch;
                segment.Width = position[1];
                segment.Height = position[0];
                segment.Font = charFont;
                // The color is kept per segment for DrawSegments, which uses it when no brush is
                // supplied.
                segment.Color = setting.Font.Color;
                segment.OffsetX = size.Width;
                segment.OffsetY = size.Height;
                // Indent stores the exact advance so later removals and ApplyLineAlignment can
                // total the column length.
                segment.Indent = advance;
                segments.Add(segment);

                position[0] += advance;
                lineLength = lineLength + advance;
            }
        }
        // A space break has already added a LineMarker, so the ParagraphMarker is added only when
        // the text ran to its end.
        if (!lineBroken)
        {
            TextStyleSettings endMarker = new TextStyleSettings();
            endMarker.Text = ParagraphMarker;
            endMarker.LeftPadding = lineWidth;
            segments.Add(endMarker);
        }
    }

    /// <summary>
    /// Returns how far to push a column down so it ends lower within top..top+height. `start` is
    /// the column's first y. For example, top 0, height 200, start 10 and lineLength 150 leave 40
    /// free, giving 20 for Center and 40 for Right. Other alignments, or no free room, give 0.
    /// </summary>
    private static float GetAlignmentOffset(Aspose.Cells.TextAlignmentType alignment, float top, float height, float lineLength, float start)
    {
        float offset = 0f;
        float space = top - lineLength + height - start;
        if (space > 0)
        {
            if (alignment == Aspose.Cells.TextAlignmentType.Center)
            {
                offset = space / 2;
            }
            else if (alignment == Aspose.Cells.TextAlignmentType.Right)
            {
                offset = space;
            }
        }
        return offset;
    }

    /// <summary>
    /// Rebuilds `segments` column by column from the markers that BuildParagraphRuns emits.
    /// Character entries collect in `line` until a marker arrives. The column then gets one
    /// alignment offset, computed from its first entry's y, and its width from the marker's
    /// LeftPadding. Only entries closed by a marker reach `result`, and markers themselves are
    /// dropped except entries equal to the StringTable string checked here.
    /// </summary>
    private static void ApplyLineAlignment(ArrayList segments, Aspose.Cells.TextDirectionType direction, Aspose.Cells.TextAlignmentType alignment, float top, float height, float[] position)
    {
        float lineWidth = 0;
        TextStyleSettings current;
        float lineLength;
        TextStyleSettings rtlCurrent;

        float offset = 0;
        lineLength = 0;
        ArrayList line = new ArrayList();
        ArrayList result = new ArrayList();

        // RightToLeft moves x left by the column's width before placing it, so each new column
        // sits to the left of the previous one.
        if (direction == Aspose.Cells.TextDirectionType.RightToLeft)
        {
            for (int index = 0; index < segments.Count; index++)
            {
                rtlCurrent = (TextStyleSettings)segments[index];
                if (ParagraphMarker == rtlCurrent.Text || LineMarker == rtlCurrent.Text || StringTable.xjd(-301373166) == rtlCurrent.Text)
                {
                    if (lineLength > position[3])
                    {
                        position[3] = lineLength;
                    }
                    // The marker's LeftPadding is the width of the column it closes.
                    lineWidth = rtlCurrent.LeftPadding;

                    position[1] -= lineWidth;

                    for (int k = 0; k < line.Count; k++)
                    {
                        TextStyleSettings item = (TextStyleSettings)line[k];
                        // One offset per column: it is computed from the first entry and applied
                        // to every entry, which keeps the column's spacing intact.
                        if (k == 0)
                        {
                            offset = GetAlignmentOffset(alignment, top, height, lineLength, item.Height);
                        }
                        item.Height += offset;

                        item.LeftPadding = lineWidth;
                        item.Width = position[1];

                        result.Add(item);
                    }
                    line = new ArrayList();
                    // The column's offset is added to position[3] after the column is written.
                    position[3] += offset;
                    offset = 0f;
                    lineLength = 0f;

                    // A ParagraphMarker adds to the total width only when it is the last entry.
                    // Mid-text paragraph markers let the next paragraph share the same column step
                    // in width.
                    if (ParagraphMarker == rtlCurrent.Text && (segments.Count - 1) == index)
                    {
                        position[2] += lineWidth;
                    }
                    else if (LineMarker == rtlCurrent.Text)
                    {
                        position[2] += lineWidth;
                    }
                    else if (StringTable.xjd(-301373166) == rtlCurrent.Text)
                    {
                        // This marker kind is kept in the output, positioned at the column's x
                        // with its width.
                        position[2] += lineWidth;
                        rtlCurrent.LeftPadding = lineWidth;
                        rtlCurrent.Width = position[1];
                        result.Add(rtlCurrent);
                    }
                }
                else
                {
                    lineLength += rtlCurrent.Indent;
                    line.Add(rtlCurrent);
                }
            }
        }
        else
        {
            // Left-to-right: entries take the current x as they arrive, and x moves right after
            // the column is closed.
            for (int index = 0; index < segments.Count; index++)
            {
                current = (TextStyleSettings)segments[index];
                if (ParagraphMarker == current.Text || LineMarker == current.Text || StringTable.xjd(-301373166) == current.Text)
                {
                    if (lineLength > position[3])
                    {
                        position[3] = lineLength;
                    }
                    lineWidth = current.LeftPadding;
                    for (int k = 0; k < line.Count; k++)
                    {
                        TextStyleSettings item = (TextStyleSettings)line[k];
                        if (k == 0)
                        {
                            offset = GetAlignmentOffset(alignment, top, height, lineLength, item.Height);
                        }
                        item.Height += offset;

                        item.LeftPadding = lineWidth;

                        result.Add(item);
                    }
                    line = new ArrayList();
                    position[3] += offset;
                    offset = 0f;
                    lineLength = 0f;

                    // In this branch the x cursor moves only after a LineMarker or the kept
                    // StringTable marker. A ParagraphMarker leaves it unchanged.
                    if (ParagraphMarker == current.Text && (segments.Count - 1) == index)
                    {
                        position[2] += lineWidth;
                    }
                    else if (LineMarker == current.Text)
                    {
                        position[1] += lineWidth;
                        position[2] += lineWidth;
                    }
                    else if (StringTable.xjd(-301373166) == current.Text)
                    {
                        position[1] += lineWidth;
                        position[2] += lineWidth;
                        current.LeftPadding = lineWidth;
                        current.Width = position[1];
                        result.Add(current);
                    }
                }
                else
                {
                    // Indent holds each character's advance, so lineLength ends as the column's
                    // full length.
                    lineLength += current.Indent;
                    current.Width = position[1];
                    line.Add(current);
                }
            }
        }

        // `segments` is refilled in place, so the caller's list now holds the aligned entries.
        segments.Clear();

        for (int k = 0; k < result.Count; k++)
        {
            segments.Add(result[k]);
        }
    }

    /// <summary>
    /// Shifts the segments from `start` to the end down by the alignment offset, computed as in
    /// GetAlignmentOffset from the first of them. The offset is also added to position[3]. An empty
    /// range, an alignment other than Center or Right, or no free room leaves everything unchanged.
    /// </summary>
    private static void AlignTrailingSegments(Aspose.Cells.TextAlignmentType alignment, ArrayList segments, int start, float top, float height, float lineLength, float[] position)
    {
        if (start >= segments.Count)
        {
            return;
        }

        if (alignment == Aspose.Cells.TextAlignmentType.Center)
        {
            int index = start;
            // Free room is the space below the column: the bottom edge (top + height) minus the
            // first entry's y and the column length.
            float space = height - lineLength + top - ((TextStyleSettings)segments[index]).Height;
            if (space > 0)
            {
                for (; index < segments.Count; index++)
                {
                    ((TextStyleSettings)segments[index]).Height += (space / 2);
                }

                position[3] += (space / 2);
            }
        }
        else if (alignment == Aspose.Cells.TextAlignmentType.Right)
        {
            int index = start;
            float space = height - lineLength + top - ((TextStyleSettings)segments[index]).Height;
            if (space > 0)
            {
                for (; index < segments.Count; index++)
                {
                    ((TextStyleSettings)segments[index]).Height += space;
                }

                position[3] += space;
            }
        }
    }

    /// <summary>
    /// Scans forward from `index` for the first setting with a non-zero length that covers
    /// charIndex, and leaves `index` on it so the next call with a larger charIndex resumes there.
    /// For example, with settings covering [0,5) and [5,10), charIndex 7 from index 0 returns the
    /// second setting and sets index to 1.
    /// </summary>
    private static Aspose.Cells.FontSetting FindFontSetting(Aspose.Cells.Drawing.Texts.FontSettingCollection settings, int charIndex, ref int index)
    {
        while (index < settings.Count)
        {
            Aspose.Cells.FontSetting setting = settings[index];
            if (setting.Length != 0 && setting.StartIndex <= charIndex && setting.StartIndex + setting.Length > charIndex)
            {
                return setting;
            }
            index++;
        }

        // If no setting matches, the first setting is returned. Once the counter has reached the
        // end, every later call with that counter also returns the first setting.
        return settings[0];
    }

    /// <summary>
    /// Paints the laid-out segments. Each entry's coordinates are shifted in place by offsetX and
    /// offsetY, so drawing the same list twice shifts it twice. When `brush` is null, each segment
    /// gets its own SolidBrush from its Color, disposed before the next one and at the end. A brush
    /// passed in is used for every segment and is not disposed here.
    /// </summary>
    private static void DrawSegments(RenderContext context, Font font, Brush brush, SizeF charSize, ArrayList segments, float offsetX, float offsetY, bool underline)
    {
        TextStyleSettings segment;
        string text;
        Font segmentFont;
        bool useSegmentColor = false;

        if (brush == null)
        {
            useSegmentColor = true;
        }

        for (int index = 0; index < segments.Count; index++)
        {
            segment = (TextStyleSettings)segments[index];
            segment.Width += offsetX;
            segment.Height += offsetY;
            if (useSegmentColor)
            {
                if (brush != null)
                {
                    brush.Dispose();
                }
                brush = new SolidBrush(segment.Color);
            }

            text = segment.Text;
            int angle = 90;
            segmentFont = ((segment.Font == null) ? font : segment.Font);

            // Newline entries are skipped without drawing.
            if ('\n' != text[0])
            {
                // Characters accepted by CharClassifier.ahaf are drawn rotated about their own
                // center inside a saved graphics state, which is restored afterwards so the
                // rotation does not leak to later segments.
                if (CharClassifier.ahaf(text[0]))
                {
                    Matrix matrix;
                    float x, y;
                    GraphicsState state = context.Save();
                    // The character with code 12290 is mirrored horizontally around its cell, then
                    // rotated 90 degrees about its center, and drawn offset by half the difference
                    // between its measured width and height.
                    if (12290 == text[0])
                    {
                        matrix = new Matrix(-1, 0, 0, 1, 2 * segment.Width + segment.OffsetX, 0);
                        matrix.RotateAt(angle, new PointF(segment.Width + (segment.OffsetX / 2), segment.Height + (segment.OffsetY / 2)));
                        context.MultiplyTransform(matrix);

                        context.DrawString(text, segmentFont, brush, segment.Width + ((segment.OffsetX - segment.OffsetY) / 2), segment.Height - ((segment.OffsetX - segment.OffsetY) / 2));
                    }
                    else
                    {
                        // The character with code 65392 turns -90 degrees. Other rotated
                        // characters turn 90.
                        if (65392 == text[0])
                        {
                            angle = -90;
                        }
                        x = segment.Width;
                        y = segment.Height;
                        // With per-segment colors, x is centered in the column width stored in
                        // LeftPadding, and y is adjusted by half the difference between the
                        // glyph's height and width.
                        if (useSegmentColor)
                        {
                            x = segment.Width - ((segment.OffsetX - segment.LeftPadding) / 2);
                            y = segment.Height - ((segment.OffsetY - segment.OffsetX) / 2);
                        }
                        // Moves the origin to the glyph's center so the rotation keeps the glyph
                        // in its cell, then draws at minus half the size.
                        context.TranslateTransform(x + (segment.OffsetX / 2), y + (segment.OffsetY / 2));
                        context.RotateTransform(angle);

                        context.DrawString(text, segmentFont, brush, -1 * (segment.OffsetX / 2), -1 * (segment.OffsetY / 2));

                        RectangleF bounds = new RectangleF(-1 * (segment.OffsetX / 2), -1 * (segment.OffsetY / 2), segment.OffsetX, segment.OffsetY);
                        // Underlines are drawn in the same rotated frame, for non-whitespace
                        // characters only.
                        if (underline && !char.IsWhiteSpace(text[0]))
                        {
                            DrawTextUnderline(context, text, segmentFont, brush, bounds, null);
                        }
                    }
                    context.RestoreState(state);
                }
                else
                {
                    // Upright characters are centered horizontally in a charSize.Width column. The
                    // underline uses those bounds even when the text itself is centered by
                    // LeftPadding.
                    RectangleF bounds = new RectangleF(segment.Width - ((segment.OffsetX - charSize.Width) / 2), segment.Height, segment.OffsetX, segment.OffsetY);
                    if (useSegmentColor)
                    {
                        if (12289 == text[0])
                        {
                            // The character with code 12289 is drawn half a column width to the
                            // right and raised by 5/8 of its height. For example, a glyph 16 high
                            // is raised 10.
                            context.DrawString(text, segmentFont, brush, segment.Width + segment.LeftPadding / 2, segment.Height - segment.OffsetY * 5 / 8);
                        }
                        else
                        {
                            context.DrawString(text, segmentFont, brush, segment.Width - ((segment.OffsetX - segment.LeftPadding) / 2), segment.Height);
                        }
                    }
                    else
                    {
                        context.DrawString(text, segmentFont, brush, segment.Width - ((segment.OffsetX - charSize.Width) / 2), segment.Height);
                    }

                    if (underline && !char.IsWhiteSpace(text[0]))
                    {
                        DrawTextUnderline(context, text, segmentFont, brush, bounds, null);
                    }
                }
            }
        }
        if (useSegmentColor && brush != null)
        {
            brush.Dispose();
        }
    }

    /// <summary>
    /// Estimates the pixel size of `text` laid out in columns no taller than bounds.Height, using
    /// one uniform cell measured from a fixed StringTable string. Width starts at one column and
    /// grows by one cell width per new column. The regex splits the text into gaps and matches: a
    /// gap that will not fit in the rest of the current column starts a new column, while a match's
    /// characters are counted until the column overflows.
    /// </summary>
    private static Size MeasureTextBlock(RenderContext context, bool antiAlias, string text, Font font, SizeF bounds)
    {
        float columnHeight, width;
        int matchIndex;

        MatchCollection matches;
        string part;
        float height;
        int i, j, k;
        bool wrapped = false;
        float wrappedHeight = 0f;

        SizeF charSize = context.MeasureString8(StringTable.xjd(-301457173), font);
        charSize = new SizeF((float)ToCeilingInt(charSize.Width), (float)ToCeilingInt(charSize.Height));
        // Empty or null text measures 0 by 0. The cell measurement above still runs first.
        if (text == null || text.Length == 0)
        {
            return new Size(0, 0);
        }

        width = charSize.Width;
        height = charSize.Height;

        columnHeight = 0;

        Regex regex = new Regex(StringTable.xjd(-300963981));
        matches = regex.Matches(text);
        // Handles each match together with the gap before it, and after the last match also the
        // text that follows it.
        if (matches.Count > 0)
        {
            for (matchIndex = 0; matchIndex < matches.Count; matchIndex++)
            {
                part = string.Empty;
                if (matchIndex == 0)
                {
                    if (matches[matchIndex].Index != 0)
                    {
                        part = text.Substring(0, matches[matchIndex].Index);
                    }
                }
                else
                {
                    part = text.Substring(matches[matchIndex - 1].Index + matches[matchIndex - 1].Length, matches[matchIndex].Index - (matches[matchIndex - 1].Index + matches[matchIndex - 1].Length));
                }

                // A gap that would not fit below the current column starts a new column first, so
                // the gap is not split when it fits a whole column.
                if (columnHeight != 0 && (columnHeight + (charSize.Height * part.Length) > bounds.Height))
                {
                    width += charSize.Width;
                    columnHeight = 0;
                }

                for (i = 0; i < part.Length; i++)
                {
                    string ch = part.Substring(i, 1);

                    // The measurement's result is not used; the uniform cell decides the size.
                    context.MeasureString8(ch, font);

                    // Per-character wrap. The column height reached before the wrap is kept in
                    // wrappedHeight, and --i retries the same character in the new column.
                    if (columnHeight + charSize.Height > bounds.Height && columnHeight != 0)
                    {
                        width += charSize.Width;
                        wrappedHeight = columnHeight;
                        columnHeight = 0;
                        wrapped = true;

                        --i;
                    }
                    else
                    {
                        columnHeight += charSize.Height;
                    }
                }

                if (columnHeight > height)
                {
                    height = columnHeight;
                }

                // A match containing a newline fills the current column up to the newline, always
                // starts a new column at the newline, and then counts the characters after it.
                int newLine = matches[matchIndex].Value.IndexOf('\n');
                if (newLine >= 0)
                {
                    // In these match loops an overflow opens a column and stops counting the rest
                    // of that match.
                    for (int n = 0; n < newLine; ++n)
                    {
                        if (columnHeight + charSize.Height > bounds.Height && columnHeight != 0)
                        {
                            width += charSize.Width;
                            columnHeight = 0;
                            break;
                        }
                        columnHeight += charSize.Height;
                    }
                    width += charSize.Width;
                    columnHeight = 0;
                    for (int n = newLine + 1; n < matches[matchIndex].Length; ++n)
                    {
                        if (columnHeight + charSize.Height > bounds.Height && columnHeight != 0)
                        {
                            width += charSize.Width;
                            columnHeight = 0;
                            break;
                        }

                        columnHeight += charSize.Height;
                    }
                }
                else
                {
                    for (int n = 0; n < matches[matchIndex].Length; n++)
                    {
                        if (columnHeight + charSize.Height > bounds.Height && columnHeight != 0)
                        {
                            width += charSize.Width;
                            columnHeight = 0;
                            break;
                        }

                        columnHeight += charSize.Height;
                    }
                }

                // The part of the string after the match.
                if (matchIndex == matches.Count - 1)
                {
                    part = text.Substring(matches[matchIndex].Index + matches[matchIndex].Length, text.Length - (matches[matchIndex].Index + matches[matchIndex].Length));
                    // Text after the last match follows the same rule as the gaps: start a new
                    // column if it will not fit, then wrap per character.
                    if (columnHeight != 0 && (columnHeight + (charSize.Height * part.Length) > bounds.Height))
                    {
                        width += charSize.Width;
                        columnHeight = 0;
                    }

                    for (j = 0; j < part.Length; j++)
                    {
                        string ch = part.Substring(j, 1);

                        context.MeasureString8(ch, font);

                        if (columnHeight + charSize.Height > bounds.Height && columnHeight != 0)
                        {
                            width += charSize.Width;
                            wrappedHeight = columnHeight;
                            columnHeight = 0;
                            wrapped = true;

                            --j;
                        }
                        else
                        {
                            columnHeight += charSize.Height;
                        }
                    }

                    if (columnHeight > height)
                    {
                        height = columnHeight;
                    }
                }
            }
        }
        else
        {
            // Without matches every character simply fills columns in order. For example, a cell
            // of 10 by 20 with bounds.Height 50 puts two characters per column. "abcdefg" then
            // makes 4 columns, width 40 and height 40.
            for (k = 0; k < text.Length; k++)
            {
                string ch = text.Substring(k, 1);

                context.MeasureString8(ch, font);

                if (columnHeight + charSize.Height > bounds.Height && columnHeight != 0)
                {
                    width += charSize.Width;
                    wrappedHeight = columnHeight;
                    wrapped = true;

                    columnHeight = 0;
                    --k;
                }
                else
                {
                    columnHeight += charSize.Height;
                }
            }

            if (columnHeight > height)
            {
                height = columnHeight;
            }
        }

        // Once any character has wrapped, the height is the column height reached just before the
        // most recent per-character wrap, not the tallest column.
        if (wrapped)
        {
            height = wrappedHeight;
        }

        // Adding 0.5 before truncating rounds the positive sizes to the nearest integer.
        return new Size((int)(width + 0.5f), (int)(height + 0.5f));
    }

    /// <summary>
    /// Returns the bounding box of the measured text after rotation by `angle` degrees. At 90 the
    /// layout size is swapped first so wrapping follows the rotated side. The rounded-up
    /// measurement is rotated as w|cos|+h|sin| by w|sin|+h|cos|. For example, 100 by 20 at 30
    /// degrees gives 97 by 67.
    /// </summary>
    private static Size MeasureRotatedText(RenderContext context, ShapeObject shapeObject, SizeF size, string text, int angle, Font font, Color color, Aspose.Cells.TextAlignmentType horizontalAlignment, Aspose.Cells.TextAlignmentType verticalAlignment)
    {
        if (angle == 90)
        {
            size = new SizeF(size.Height, size.Width);
        }

        StringFormat format = new StringFormat();
        format.Alignment = ToStringAlignment(horizontalAlignment);
        format.LineAlignment = ToStringAlignment(verticalAlignment);
        double radians;

        int width, height, rotatedHeight;
        // Text is measured against the available size with the requested alignments, then rounded
        // up before rotation.
        SizeF measured = context.MeasureString4(text, font, size, format);
        width = DrawingUtils.CeilingToInt(measured.Width);
        height = DrawingUtils.CeilingToInt(measured.Height);

        SizeF rounded = new SizeF(width, height);

        radians = angle * Math.PI / 180;
        int rotatedWidth = (int)(rounded.Width * Math.Abs(Math.Cos(radians)) + rounded.Height * Math.Abs(Math.Sin(radians)) + 0.5f);

        rotatedHeight = (int)(rounded.Width * Math.Abs(Math.Sin(radians)) + rounded.Height * Math.Abs(Math.Cos(radians)) + 0.5f);

        return new Size(rotatedWidth, rotatedHeight);
    }

    /// <summary>
    /// Draws text into `rect` rotated by `angle`, with a StringFormat built from the shape's
    /// overflow, wrap and text-shape settings. Fade text shapes are stretched so their natural size
    /// fills the rectangle. Every branch draws inside a saved graphics state that is restored
    /// afterwards.
    /// </summary>
    private static void DrawRotatedText(RenderContext context, ShapeObject shapeObject, RectangleF rect, string text, int angle, Font font, Color color, Aspose.Cells.TextAlignmentType horizontalAlignment, Aspose.Cells.TextAlignmentType verticalAlignment)
    {
        StringFormat format = new StringFormat(StringFormat.GenericTypographic);

        // Overflow on both axes removes the line-limit and fit-black-box flags. Clip on both axes
        // removes NoClip when shapeObject.IsEnabled() is true.
        if (shapeObject.shape.TextHorizontalOverflow == Aspose.Cells.Drawing.TextOverflowType.Overflow && shapeObject.shape.TextVerticalOverflow == Aspose.Cells.Drawing.TextOverflowType.Overflow)
        {
            format.FormatFlags &= ~StringFormatFlags.LineLimit & ~StringFormatFlags.FitBlackBox;
        }
        else if (shapeObject.shape.TextHorizontalOverflow == Aspose.Cells.Drawing.TextOverflowType.Clip && shapeObject.shape.TextVerticalOverflow == Aspose.Cells.Drawing.TextOverflowType.Clip && shapeObject.IsEnabled())
        {
            format.FormatFlags &= ~StringFormatFlags.NoClip;
        }

        // When shapeObject.xat is false the text is kept on one line per paragraph.
        if (!shapeObject.xat)
        {
            format.FormatFlags |= StringFormatFlags.NoWrap;
        }

        // Text shapes with more than one character are anchored near/near instead of using the
        // requested alignments.
        if (shapeObject.IsTextShape() && shapeObject.GetText().Length > 1)
        {
            format.Alignment = StringAlignment.Near;
            format.LineAlignment = StringAlignment.Near;
        }
        else
        {
            format.Alignment = ToStringAlignment(horizontalAlignment);
            format.LineAlignment = ToStringAlignment(verticalAlignment);
        }

        if (shapeObject.IsTextShape())
        {
            format.FormatFlags &= ~StringFormatFlags.LineLimit;
        }

        GraphicsState state = null;
        RectangleF fadeRect = RectangleF.Empty;
        float scaleX = 1, scaleY = 1;
        Aspose.Cells.Drawing.AutoShapeType textShapeType = shapeObject.shape.TextBody.TextAlignment.TextShapeType;
        bool isFade = textShapeType == Aspose.Cells.Drawing.AutoShapeType.TextFadeUp || textShapeType == Aspose.Cells.Drawing.AutoShapeType.TextFadeDown || textShapeType == Aspose.Cells.Drawing.AutoShapeType.TextFadeLeft || textShapeType == Aspose.Cells.Drawing.AutoShapeType.TextFadeRight;
        // Fade shapes measure the whole shape text and scale the context so that size maps onto
        // `rect`. Drawing then uses a rectangle of the natural size at rect's origin.
        if (isFade)
        {
            SizeF textSize = DrawingUtils.MeasureTextAntiAlias(context, shapeObject.IsEnabled(), shapeObject.GetText(), font);
            fadeRect = new RectangleF(rect.X, rect.Y, textSize.Width, textSize.Height);
            scaleX = rect.Width / textSize.Width;
            scaleY = rect.Height / textSize.Height;
        }

        // The branch is chosen by the absolute angle, but each rotation uses -angle, so 90 and -90
        // share a branch while still turning in opposite directions.
        int absAngle = Math.Abs(angle);

        switch (absAngle)
        {
            case 0:
                state = context.Save();
                if (isFade)
                {
                    context.ScaleTransform(scaleX, scaleY);
                    rect = fadeRect;
                }
                DrawTextContent(context, shapeObject.xbl, text, font, new SolidBrush(color), rect, format);
                context.RestoreState(state);
                break;
            // Rotates about the rectangle's center and swaps width and height so lines wrap along
            // the rotated extent.
            case 90:
                state = context.Save();
                if (isFade)
                {
                    context.ScaleTransform(scaleX, scaleY);
                    rect = fadeRect;
                }
                context.TranslateTransform(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);
                context.RotateTransform(-angle);

                rect = new RectangleF(-1 * (rect.Height / 2), -1 * (rect.Width / 2), rect.Height, rect.Width);
                DrawTextContent(context, shapeObject.xbl, text, font, new SolidBrush(color), rect, format);
                context.RestoreState(state);
                break;
            // A half turn keeps the rectangle's proportions, centered on the origin.
            case 180:
                state = context.Save();
                if (isFade)
                {
                    context.ScaleTransform(scaleX, scaleY);
                    rect = fadeRect;
                }
                context.TranslateTransform(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);
                context.RotateTransform(-angle);

                rect = new RectangleF(-1 * (rect.Width / 2), -1 * (rect.Height / 2), rect.Width, rect.Height);
                DrawTextContent(context, shapeObject.xbl, text, font, new SolidBrush(color), rect, format);
                context.RestoreState(state);
                break;
            // For any other angle the text is drawn on one line, since NoWrap replaces every flag
            // set above. It is measured with the rectangle's diagonal as the width limit, and the
            // measured box is centered on the rotation point.
            default:
                state = context.Save();
                if (isFade)
                {
                    context.ScaleTransform(scaleX, scaleY);
                    rect = fadeRect;
                }
                double diagonal = Math.Sqrt(Math.Pow(rect.Width, 2) + Math.Pow(rect.Height, 2));
                format.FormatFlags = StringFormatFlags.NoWrap;
                SizeF measured = context.MeasureString3(text, font, (int)diagonal, format);

                context.TranslateTransform(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);
                context.RotateTransform(-angle);

                RectangleF textRect = new RectangleF(-1 * (measured.Width / 2), -1 * (measured.Height / 2), measured.Width, measured.Height);
                DrawTextContent(context, shapeObject.xbl, text, font, new SolidBrush(color), textRect, format);
                context.RestoreState(state);
                break;
        }
    }

    /// <summary>
    /// Forwards to DrawCellText, passing null for the argument that follows the font.
    /// </summary>
    internal static void DrawTextContent(RenderContext context, ShapeFormatMapper mapper, string text, Font font, Brush brush, RectangleF rect, StringFormat format)
    {
        DrawCellText(context, mapper, text, font, null, brush, rect, format);
    }
}
