/*
 * A serializable text span for a single glyph that records the glyph's generation and the font
 * transform's horizontal and vertical scale, and lays out its box from the glyph's start and
 * width. The public constructor and Reset both store the glyph, copy its generation, then apply
 * the font. The glyph itself is not serialized, so a deserialized instance keeps the stored
 * generation and scales but has a null glyph until Reset is called.
 */
using System;
using System.Runtime.Serialization;
using DraneZo;
using DraneZo.Text;

[Serializable]
internal sealed class GlyphCode : TextSpan, ISerializable
{
    [NonSerialized]
    private GlyphInfo glyph;

    private int generation;

    private float scaleX;

    private float scaleY;

    public GlyphCode(GlyphInfo glyph, TransformedFont font, string text, char delimiter)
        : base(text, delimiter, StringTable5.Lookup(-845022980))
    {
        this.glyph = glyph;
        this.generation = glyph.GetGeneration();
        this.ApplyFont(font);
    }

    /// <summary>
    /// Used only by Clone, which sets the generation and scales itself and then calls CopyTo, so
    /// ApplyFont is skipped here.
    /// </summary>
    private GlyphCode(GlyphInfo glyph, string text, char delimiter)
        : base(text, delimiter, StringTable5.Lookup(-845022980))
    {
        this.glyph = glyph;
    }

    public GlyphCode(SerializationInfo info, StreamingContext context)
        : base(info, context, StringTable5.Lookup(-845022980))
    {
        this.generation = (int)info.GetValue(StringTable5.Lookup(-845023091), typeof(int));
        this.scaleX = (float)info.GetValue(StringTable5.Lookup(-845023085), typeof(float));
        this.scaleY = (float)info.GetValue(StringTable5.Lookup(-845023066), typeof(float));
    }

    public override string GetKindName()
    {
        return StringTable5.Lookup(-845022980);
    }

    private void ApplyFont(TransformedFont font)
    {
        // Elements[0] and Elements[3] are read as the transform's horizontal and vertical scale,
        // and the horizontal scale also sizes the glyph's start and width.
        this.scaleX = font.GetTransform().Elements[0];
        this.scaleY = font.GetTransform().Elements[3];
        this.Start2 = font.GetDescriptor().GetMetrics().Scale(this.glyph.GetStart(), this.scaleX);
        this.X2 = font.GetDescriptor().GetMetrics().Scale(this.glyph.GetWidth(), this.scaleX);
        // The box runs from Y 0 down to the vertical scale, and Right is the start plus the width,
        // so a scaled start of 3 with a width of 5 gives Right 8.
        this.Y = 0.0f;
        this.Right = this.Start2 + this.X2;
        this.Bottom = this.scaleY;
    }

    public void Reset(GlyphInfo glyph, TransformedFont font)
    {
        this.glyph = glyph;
        this.generation = glyph.GetGeneration();
        this.ApplyFont(font);
    }

    public GlyphInfo GetGlyph()
    {
        return this.glyph;
    }

    public int GetGeneration()
    {
        return this.generation;
    }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        base.GetObjectData(info, context);
        info.AddValue(StringTable5.Lookup(-845023091), this.generation, typeof(int));
        info.AddValue(StringTable5.Lookup(-845023085), this.scaleX, typeof(float));
        info.AddValue(StringTable5.Lookup(-845023066), this.scaleY, typeof(float));
    }

    public override int GetHashCode()
    {
        // Because the hash is constant, all instances land in the same bucket whatever base.Equals
        // compares, which keeps hashing consistent with equality.
        return 0;
    }

    public override bool Equals(object obj)
    {
        return base.Equals(obj);
    }

    public override object Clone()
    {
        GlyphCode copy = new GlyphCode(this.glyph, this.Text, this.Delimiter);
        copy.generation = this.generation;
        copy.scaleX = this.scaleX;
        copy.scaleY = this.scaleY;
        this.CopyTo(copy);
        return copy;
    }
}
