/// <summary>
/// Keeps per-font state for one font, style and size: a table of character widths and a 255-slot
/// flag array where a nonzero entry marks a taken index. Both collections are returned directly by
/// their getters, so callers can fill and update them, and FindNextFreeIndex scans the flag array
/// for the next unflagged slot.
/// </summary>
internal sealed class FontEntry4
{
    private DraneZo.Text.Font font;

    private System.Drawing.FontStyle fontStyle;

    private int size;

    private readonly System.Collections.Generic.Dictionary<char, short> charWidths = new System.Collections.Generic.Dictionary<char, short>();

    private readonly int[] flags = new int[255];

    internal FontEntry4(DraneZo.Text.Font font, System.Drawing.FontStyle fontStyle, int size)
    {
        SetFont(font);
        SetFontStyle(fontStyle);
        SetSize(size);
        // Slots 0, 10 and 13 start out taken, so FindNextFreeIndex skips them.
        flags[0] = 1;
        flags[13] = 1;
        flags[10] = 1;
    }

    internal DraneZo.Text.Font GetFont()
    {
        return font;
    }

    private void SetFont(DraneZo.Text.Font value)
    {
        font = value;
    }

    internal System.Drawing.FontStyle GetFontStyle()
    {
        return fontStyle;
    }

    private void SetFontStyle(System.Drawing.FontStyle value)
    {
        fontStyle = value;
    }

    internal int GetSize()
    {
        return size;
    }

    private void SetSize(int value)
    {
        size = value;
    }

    internal System.Collections.Generic.Dictionary<char, short> GetCharWidths()
    {
        return this.charWidths;
    }

    internal int[] GetFlags()
    {
        return this.flags;
    }

    /// <summary>
    /// Searches strictly after start. For example, start 9 skips flagged slot 10 and returns 11.
    /// With no free slot left it falls back to 254, and it never sets a flag itself.
    /// </summary>
    internal short FindNextFreeIndex(short start)
    {
        for (start++; start < 255; start++)
        {
            if (flags[start] == 0)
            {
                return start;
            }
        }

        return 254;
    }
}
