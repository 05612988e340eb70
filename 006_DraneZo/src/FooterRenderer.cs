/*
 * Wraps each short code in a FormFieldInfo, then exposes the results as link entries or writes
 * them as numbered properties into an RTF container.
 */
using System.Collections.Generic;

internal sealed class FooterRenderer : IResources
{
    private FormFieldInfo[] _glyphs;

    internal FooterRenderer(short[] codes)
    {
        _glyphs = new FormFieldInfo[codes.Length];
        for (int i = 0; i < codes.Length; i++)
        {
            _glyphs[i] = new FormFieldInfo();
            // The cast from short to uint sign-extends, so a code of -1 becomes 4294967295.
            _glyphs[i].SetTarget(new ScoreValue((uint)codes[i]));
        }
    }

    public FormFieldInfo[] GetGlyphs()
    {
        return _glyphs;
    }

    public void SetGlyphs(FormFieldInfo[] glyphs)
    {
        _glyphs = glyphs;
    }

    public ItemDescriptor2[] BuildEntries()
    {
        return new ItemDescriptor2[0];
    }

    public ItemDescriptor4[] BuildLinkEntries()
    {
        List<ItemDescriptor4> entries = new List<ItemDescriptor4>();
        foreach (FormFieldInfo glyph in _glyphs)
        {
            // Every glyph gets the same key string from StringDecoder2, one entry per glyph in
            // array order.
            entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580662828), glyph));
        }
        return entries.ToArray();
    }

    internal void ApplyNumbering(RtfContainer container)
    {
        for (int i = 0; i < _glyphs.Length; i++)
        {
            // Numbering starts at 1, so the last glyph gets the array length.
            _glyphs[i].WriteProperties(container, i + 1);
        }
    }
}
