/*
 * Recomputes the layout of a text block from per-glyph channel data. It walks leftward from the
 * block's location, and each step is widened by the surplus of the previous glyph's stored width
 * over its drawn width. Characters beyond the channel data use font widths. When the order value
 * is even, the text, advances, entries and codecs are reversed into a new block; otherwise the
 * owner itself is moved and given rebuilt channel data.
 */
using System.Collections.Generic;
using System.Drawing;

internal sealed class GlyphLayout4 : ElementHolder
{
    /// <summary>
    /// Null when the owner had no resource; every accessor below then returns its fallback: null,
    /// -1 or 0.
    /// </summary>
    private ChannelData.ChannelIndex channels;

    internal GlyphLayout4(TextBlock2 a)
        : base(a)
    {
        if (owner.GetResource() != null)
        {
            channels = new ChannelData.ChannelIndex(owner.GetResource(), owner.GetText().Length, null);
        }
    }

    private ChannelData.ChannelEntry GetEntryAt(int a)
    {
        if (channels != null)
        {
            return channels.GetEntry(a);
        }
        return null;
    }

    private PathDataCodec GetCodecAt(int a)
    {
        if (channels != null)
        {
            return channels.GetIndexedValue(a);
        }
        return null;
    }

    private float GetWidthAt(int a)
    {
        if (channels != null)
        {
            return channels.GetFirstValue(a);
        }
        // -1 marks that no width is stored; callers compare against it and fall back to the drawn
        // width.
        return -1f;
    }

    private float GetOffsetXAt(int a)
    {
        if (channels != null)
        {
            return channels.GetSecondValue(a);
        }
        return 0f;
    }

    private float GetOffsetYAt(int a)
    {
        if (channels != null)
        {
            return channels.GetThirdValue(a);
        }
        return 0f;
    }

    /// <summary>
    /// The text must have at least one character, because the first glyph reads character 0 when it
    /// has no figures.
    /// </summary>
    internal override TextBlock2 GetOwner()
    {
        float totalWidth = 0f;
        IList<float> advances = new List<float>();
        int charIndex = 0;
        int glyphIndex = 0;
        PointF location = owner.GetLocation();
        float x = location.X;
        float startX = GetOffsetXAt(glyphIndex);
        float offsetY = GetOffsetYAt(glyphIndex);
        PathDataCodec codec = GetCodecAt(glyphIndex);
        // Glyphs with figures use their stored width; other glyphs use the font's width for the
        // mapped character.
        float width = ((codec?.GetFigures() != null) ? GetWidthAt(glyphIndex) : owner.GetFont().GetCharWidth(owner.GetText()[charIndex]));
        float storedWidth = GetWidthAt(glyphIndex);
        float advance = (storedWidth.Equals(-1f) ? width : GetWidthAt(glyphIndex));
        // An advance equal to the drawn width is recorded as -1.
        advances.Add(width.Equals(advance) ? (-1f) : advance);
        totalWidth += width;
        ChannelData.ChannelEntry entry = GetEntryAt(glyphIndex);
        if (entry != null)
        {
            // An entry spanning several characters moves charIndex past them by First minus
            // Second.
            charIndex += entry.GetFirst() - entry.GetSecond();
        }
        charIndex++;
        glyphIndex++;
        x -= width;
        while (channels != null && glyphIndex < channels.GetCount())
        {
            codec = GetCodecAt(glyphIndex);
            // Example: a previous glyph drawn 8 wide with a stored width of 12 gives spacing 4, so
            // x moves left by 4 plus this glyph's width, and that sum is the step recorded.
            float spacing = advance - width;
            float glyphWidth = ((codec?.GetFigures() != null) ? GetWidthAt(glyphIndex) : owner.GetFont().GetCharWidth(owner.GetText()[charIndex]));
            x -= spacing + glyphWidth;
            width = glyphWidth;
            storedWidth = GetWidthAt(glyphIndex);
            advance = (storedWidth.Equals(-1f) ? glyphWidth : GetWidthAt(glyphIndex));
            float step = glyphWidth + spacing;
            advances.Add(((codec?.GetFigures() == null) && glyphWidth.Equals(step)) ? (-1f) : step);
            totalWidth += step;
            entry = GetEntryAt(glyphIndex);
            if (entry != null)
            {
                charIndex += entry.GetFirst() - entry.GetSecond();
            }
            charIndex++;
            glyphIndex++;
        }
        while (charIndex < owner.GetText().Length)
        {
            float spacing = advance - width;
            float charWidth = owner.GetFont().GetCharWidth(owner.GetText()[charIndex]);
            x -= spacing + charWidth;
            width = charWidth;
            // Past the glyph data, the width lookup is indexed by character rather than by glyph;
            // with no channels it returns -1, so advance equals the character width.
            storedWidth = GetWidthAt(charIndex);
            advance = (storedWidth.Equals(-1f) ? charWidth : GetWidthAt(charIndex));
            float step = charWidth + spacing;
            advances.Add(charWidth.Equals(step) ? (-1f) : step);
            totalWidth += step;
            charIndex++;
        }
        // The left edge is the final x shifted by the first glyph's x offset, and y is shifted by
        // the first glyph's y offset.
        float left = x - startX;
        location = owner.GetLocation();
        PointF position = new PointF(left, location.Y - offsetY);
        // When bit 0 of the order value is clear, the reversed branch is taken.
        bool reversed = (owner.GetOrder() & 1) == 0;
        TextBlock2 result;
        if (reversed)
        {
            IList<ChannelData.ChannelEntry> entries = new List<ChannelData.ChannelEntry>();
            IList<float> reversedAdvances = new List<float>();
            IList<PathDataCodec> codecs = new List<PathDataCodec>();
            for (int i = advances.Count - 1; i >= 0; i--)
            {
                entries.Add(GetEntryAt(i));
                reversedAdvances.Add(advances[i]);
                codecs.Add(GetCodecAt(i));
            }
            advances = reversedAdvances;
            string text = string.Empty;
            for (int i = owner.GetText().Length - 1; i >= 0; i--)
            {
                text += owner.GetText()[i];
            }
            ChannelData.ChannelBuilder builder = new ChannelData.ChannelBuilder();
            int index = 0;
            while (index < advances.Count)
            {
                // Rebuilt entries carry the reversed advances with zero offsets.
                builder.Add(entries[index], advances[index], 0f, 0f, codecs[index]);
                index++;
            }
            // The new block's width is totalWidth, and its height is the font's height for the
            // reversed text.
            result = new TextBlock2(owner.GetFont(), owner.GetStyleSource(), owner.GetTextRun(), position, text, new SizeF(totalWidth, owner.GetFont().GetTextSize(text).Height), 0f);
            result.SetResource(builder.Build());
        }
        else
        {
            ChannelData.ChannelBuilder builder = new ChannelData.ChannelBuilder();
            int index = 0;
            while (index < advances.Count)
            {
                // This branch stores the original widths from GetWidthAt rather than the computed
                // advances, again with zero offsets.
                builder.Add(GetEntryAt(index), GetWidthAt(index), 0f, 0f, GetCodecAt(index));
                index++;
            }
            result = owner;
            result.SetLocation(position);
            result.SetResource(builder.Build());
        }
        return result;
    }
}
