/*
 * Adds glyph 0 (NotDefId) and the component glyphs of every listed glyph to the font's glyph id
 * list, then runs the base Initialize on the larger list. Only one level is gathered: the
 * components of newly added glyphs are not scanned themselves.
 */
using Aspose.Font.Exceptions;
using Aspose.Font.Glyphs;
using Aspose.Font.Ttf;
using System;
using System.Linq;

/// <summary>
/// Subsets TrueType font by components
/// </summary>
internal sealed class CompositeGlyphClosure : TtfFontWriter2
{
    public override void Initialize()
    {
        GlyphCachingTtfFont tf = (GlyphCachingTtfFont)font;

        if (!tf.GetGlyphIdList().Contains(GlyphUInt32Id.NotDefId))
        {
            tf.GetGlyphIdList().Add(GlyphUInt32Id.NotDefId);
        }

        GlyphIdList glyphComponents = new GlyphIdList();
        GlyphIdList additionalGlyphs = new GlyphIdList();

        // New components are collected in additionalGlyphs and appended after this loop, so the
        // list being enumerated does not change. The Contains checks keep both lists free of
        // duplicates.
        foreach (GlyphId glyphId in tf.GetGlyphIdList())
        {
            glyphComponents.Clear();

            ((TtfFont)tf.GetFont()).GetGlyphComponentsById(glyphId, glyphComponents);
            if (glyphComponents.Count > 0)
            {
                foreach (GlyphId componentGlyphId in glyphComponents)
                {
                    if (!tf.GetGlyphIdList().Contains(componentGlyphId) && !additionalGlyphs.Contains(componentGlyphId))
                    {
                        additionalGlyphs.Add(componentGlyphId);
                    }
                }
            }
        }

        foreach (GlyphId componentGlyphId in additionalGlyphs)
        {
            if (!tf.GetGlyphIdList().Contains(componentGlyphId))
            {
                tf.GetGlyphIdList().Add(componentGlyphId);
            }
        }


        base.Initialize();
    }
}
