/*
 * A GlyphTableBase that carries a nonzero id, a separate offset, a flag, four dimension values and
 * four Bounds regions. Callers read these through getter methods.
 */
using System;

internal sealed class HintHeader : GlyphTableBase
{
    private ushort id;

    private long offset;

    private ushort width;

    private ushort height;

    private ushort depth;

    private ushort weight;

    private bool flag;

    private Bounds primary;

    private Bounds secondary;

    private Bounds tertiary;

    private Bounds quaternary;

    /// <summary>
    /// b goes to the base class while c is stored as this header's own offset, so the two positions
    /// are kept apart.
    /// </summary>
    internal HintHeader(ushort a, long b, long c, bool d)
        : base(b)
    {
        // An id of zero is rejected before any field is set, so every constructed header has an id
        // of at least 1.
        if (0 == a)
        {
            throw new ArgumentException(StringDecoder.GetString(1905191098));
        }

        this.id = a;
        this.offset = c;
        this.flag = d;
    }

    public ushort GetWidth()
    {
        return this.width;
    }

    public ushort GetHeight()
    {
        return this.height;
    }

    public ushort GetDepth()
    {
        return this.depth;
    }

    public ushort GetWeight()
    {
        return this.weight;
    }

    public Bounds GetPrimary()
    {
        return this.primary;
    }

    public Bounds GetSecondary()
    {
        return this.secondary;
    }

    public Bounds GetTertiary()
    {
        return this.tertiary;
    }

    public Bounds GetQuaternary()
    {
        return this.quaternary;
    }

    public ushort GetId()
    {
        return this.id;
    }
}
