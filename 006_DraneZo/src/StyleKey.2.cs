/*
 * Key made of index, font and colour for sharing equal style combinations. Create builds a
 * candidate and returns the instance cache.cmcn gives back, or the candidate itself when that is
 * null. Equals and GetHashCode use the same three fields, which keeps cache lookups consistent.
 */
using System.Drawing;
using System.Text;

internal sealed class StyleKey
{
    private int index;
    private Color color;
    private ppf font;
    private int hashCode = -1;

    private StyleKey(int index, ppf font, Color color)
    {
        this.index = index;
        this.font = font;
        this.color = color;
    }

    private static inp cache = new inp();

    public static StyleKey Create(FilterContext context)
    {
        gvs colorSpace = context.dnnb().dgwd();
        // The index, font and colour are read from three slots of the context. The colour is
        // resolved against the context's colour space.
        return Create(context.dnng(279).GetPriority(), context.dnng(278).__n333f47654e05e0a2ddfbe9dc(), context.dnng(280).__n1841de911688dfa971879da3(colorSpace));
    }

    private static StyleKey Create(int index, ppf font, Color color)
    {
        StyleKey key = new StyleKey(index, font, color);
        StyleKey cached = (StyleKey)cache.cmcn(key);
        if (cached == null)
        {
            return key;
        }
        return cached;
    }

    public int GetIndex()
    {
        return index;
    }

    public Color GetColor()
    {
        return color;
    }

    public ppf GetFont()
    {
        return font;
    }

    public int GetWidth()
    {
        // Indexes 95 and 57 report zero width. Any other index asks the font, cast to dav, for its
        // width.
        if (index == 95 || index == 57)
        {
            return 0;
        }
        return ((dav)font).__n7ecd256e6408a26aded67cac();
    }

    public override string ToString()
    {
        StringBuilder builder = new StringBuilder(StringTable2.GetString2(2121814710));
        builder.Append(StringTable2.GetString2(2122287446));
        builder.Append(index);
        builder.Append(StringTable2.GetString2(2122308544));
        builder.Append((object)color);
        builder.Append(StringTable2.GetString2(2122308544));
        builder.Append((object)font);
        builder.Append('}');
        return builder.ToString();
    }

    public override bool Equals(object obj)
    {
        if ((object)this == obj)
        {
            return true;
        }
        StyleKey other = obj as StyleKey;
        if (other == null)
        {
            return false;
        }
        // Colour and font are compared through wmf.fvvw rather than ==, and the index directly.
        return wmf.fvvw(color, other.color) && index == other.index && wmf.fvvw(font, other.font);
    }

    public override int GetHashCode()
    {
        // The hash is computed once and cached, with -1 meaning not yet computed, so a combination
        // that really hashes to -1 is recomputed on each call. Starting from 17, each field is
        // folded in as 37*hash + part, and an empty colour or a null font counts as 0.
        if (hashCode == -1)
        {
            int hash = 17;
            hash = 37 * hash + (color.IsEmpty ? 0 : color.GetHashCode());
            hash = 37 * hash + index;
            hash = 37 * hash + (font == null ? 0 : font.GetHashCode());
            hashCode = hash;
        }
        return hashCode;
    }
}
