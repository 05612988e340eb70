/*
 * Lays out the characters of a text annotation node, using per-glyph data when the host has it and
 * measured character widths otherwise. A running x coordinate moves left from the origin by each
 * glyph's step. Widths that differ from the natural measurement are recorded, and -1 marks a width
 * that matches it. The glyph offsets of the first glyph then shift the whole run. On an even bidi
 * level, a new node is built from reversed entries, widths, styles and text. On an odd level, the
 * host node is moved and given rebuilt glyph entries in place.
 */
using System.Collections.Generic;
using System.Drawing;

internal sealed class GlyphLayout2 : TextLayoutBase
{
    /// <summary>
    /// Null when the host has no glyph data. The helper accessors then return neutral values: null
    /// entries and styles, width -1 and offsets 0.
    /// </summary>
    private ConfigBase.LayoutData _layoutData;

    internal GlyphLayout2(TextAnnotationNode node) : base(node)
    {
        if (LayoutHost.GetGlyphData() != null)
        {
            _layoutData = new ConfigBase.LayoutData(LayoutHost.GetGlyphData(), LayoutHost.GetText().Length, null);
        }
    }

    private ConfigBase.LayoutEntry GetEntry(int index)
    {
        if (_layoutData == null)
        {
            return null;
        }
        return _layoutData.GetEntry(index);
    }

    private GlyphStyle GetStyle(int index)
    {
        if (_layoutData == null)
        {
            return null;
        }
        return _layoutData.GetStyle(index);
    }

    /// <summary>
    /// -1 is the sentinel for "no stored width", and LayoutText tests for it with Equals(-1f).
    /// </summary>
    private float GetWidth(int index)
    {
        if (_layoutData == null)
        {
            return -1f;
        }
        return _layoutData.GetWidth(index);
    }

    private float GetOffsetX(int index)
    {
        if (_layoutData == null)
        {
            return 0f;
        }
        return _layoutData.GetOffsetX(index);
    }

    private float GetOffsetY(int index)
    {
        if (_layoutData == null)
        {
            return 0f;
        }
        return _layoutData.GetOffsetY(index);
    }

    internal override TextAnnotationNode LayoutText()
    {
        float totalWidth = 0f;
        IList<float> widths = new List<float>();
        int charIndex = 0;
        int glyphIndex = 0;
        PointF origin = LayoutHost.GetOrigin();
        float x = origin.X;
        // Only the first glyph's offsets are read; they shift the final position of the whole run.
        float offsetX = GetOffsetX(glyphIndex);
        float offsetY = GetOffsetY(glyphIndex);
        GlyphStyle style = GetStyle(glyphIndex);
        // A glyph-backed style supplies its stored width; otherwise the character is measured with
        // the host's measurer.
        float previous = (style == null ? null : style.GetGlyph()) != null
            ? GetWidth(glyphIndex)
            : LayoutHost.GetMeasurer().MeasureChar(LayoutHost.GetText()[charIndex]);
        float width = GetWidth(glyphIndex);
        float advance = !width.Equals(-1f) ? GetWidth(glyphIndex) : previous;
        // A width equal to the natural one is stored as -1. For example, previous 5 and advance 5
        // give -1, while advance 7 stores 7.
        widths.Add(previous.Equals(advance) ? -1f : advance);
        totalWidth += previous;
        ConfigBase.LayoutEntry entry = GetEntry(glyphIndex);
        if (entry != null)
        {
            // An entry covering characters start to end skips end minus start extra characters.
            // For example, start 2 and end 4 advance charIndex by 3 once the increment below runs.
            charIndex += entry.GetEndIndex() - entry.GetStartIndex();
        }
        charIndex++;
        glyphIndex++;
        // Positions run leftward, so each step is subtracted from x.
        x -= previous;

        while (_layoutData != null && glyphIndex < _layoutData.GetCount())
        {
            style = GetStyle(glyphIndex);
            // Carries the difference between the previous glyph's advance and its natural width
            // into this step. For example, previous 5 and advance 7 give a delta of 2, so a
            // current width of 6 makes a step of 8.
            float delta = advance - previous;
            float current = (style == null ? null : style.GetGlyph()) != null
                ? GetWidth(glyphIndex)
                : LayoutHost.GetMeasurer().MeasureChar(LayoutHost.GetText()[charIndex]);
            x -= delta + current;
            previous = current;
            width = GetWidth(glyphIndex);
            advance = !width.Equals(-1f) ? GetWidth(glyphIndex) : current;
            float step = current + delta;
            // -1 is stored only for glyphs without a glyph style whose step equals their measured
            // width, which happens when delta is 0.
            widths.Add((style == null ? null : style.GetGlyph()) == null && current.Equals(step) ? -1f : step);
            totalWidth += step;
            entry = GetEntry(glyphIndex);
            if (entry != null)
            {
                charIndex += entry.GetEndIndex() - entry.GetStartIndex();
            }
            charIndex++;
            glyphIndex++;
        }

        // Characters beyond the glyph data are measured directly, and their stored width is looked
        // up by character index.
        while (charIndex < LayoutHost.GetText().Length)
        {
            float delta = advance - previous;
            float current = LayoutHost.GetMeasurer().MeasureChar(LayoutHost.GetText()[charIndex]);
            x -= delta + current;
            previous = current;
            width = GetWidth(charIndex);
            advance = !width.Equals(-1f) ? GetWidth(charIndex) : current;
            float step = current + delta;
            widths.Add(current.Equals(step) ? -1f : step);
            totalWidth += step;
            charIndex++;
        }

        float startX = x - offsetX;
        origin = LayoutHost.GetOrigin();
        PointF position = new PointF(startX, origin.Y - offsetY);
        TextAnnotationNode result;
        // An even bidi level yields a new node whose widths, entries, styles and text all run in
        // reverse order.
        if (LayoutHost.GetBidiLevel() % 2 == 0)
        {
            IList<ConfigBase.LayoutEntry> entries = new List<ConfigBase.LayoutEntry>();
            IList<float> reversedWidths = new List<float>();
            IList<GlyphStyle> styles = new List<GlyphStyle>();
            for (int i = widths.Count - 1; i >= 0; i--)
            {
                entries.Add(GetEntry(i));
                reversedWidths.Add(widths[i]);
                styles.Add(GetStyle(i));
            }
            widths = reversedWidths;
            string reversedText = string.Empty;
            for (int i = LayoutHost.GetText().Length - 1; i >= 0; i--)
            {
                reversedText = string.Concat(reversedText, LayoutHost.GetText()[i].ToString());
            }
            var key = new ConfigBase.ConfigKey();
            for (int i = 0; i < widths.Count; i++)
            {
                key.Add(entries[i], widths[i], 0f, 0f, styles[i]);
            }
            // The new node's width is the accumulated totalWidth, and its height is the measured
            // height of the reversed text.
            result = new TextAnnotationNode(LayoutHost.GetMeasurer(), LayoutHost.GetResult(), LayoutHost.GetFormat(), position,
                reversedText, new SizeF(totalWidth, LayoutHost.GetMeasurer().MeasureString(reversedText).Height), 0f);
            result.SetGlyphEntries(key.Build());
        }
        else
        {
            // On an odd level, the host node itself is reused. Its entries are rebuilt from the
            // raw stored widths, not from the computed widths list.
            var key = new ConfigBase.ConfigKey();
            for (int i = 0; i < widths.Count; i++)
            {
                key.Add(GetEntry(i), GetWidth(i), 0f, 0f, GetStyle(i));
            }
            result = LayoutHost;
            result.SetOrigin(position);
            result.SetGlyphEntries(key.Build());
        }
        return result;
    }
}
