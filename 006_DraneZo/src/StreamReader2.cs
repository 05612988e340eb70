/*
 * Builds and attaches a character map for a font that has no owner yet. After early exits for a
 * missing font, an existing owner and type-specific checks, it collects a mapping for each
 * character key into a new map. It then compresses the serialized map with the FlateDecode filter
 * into a new stream and sets the map as the font's owner. Setting the owner means a later call on
 * the same font stops at the first check.
 */
using System;
using System.IO;

internal sealed class StreamReader2 : FontEncodingProcessor
{
    public override void ValidateAndFix()
    {
        BoundElement font = Host.flle.GetMetrics() as BoundElement;
        if (font == null || font.GetOwner() != null)
        {
            return;
        }

        // For the type-specific checks, a true result ends the method early; a font of any other
        // type never skips.
        bool skip;
        if (font is PdfFontWrapper wrapper)
        {
            skip = IsEligibleForRebuild(wrapper);
        }
        else if (font is SpectrumChannel channel)
        {
            skip = IsEligibleForRebuild(channel);
        }
        else if (font is TextMeasurer7 measurer)
        {
            skip = IsEligibleForRebuild(measurer);
        }
        else if (font is ResourceElement resource)
        {
            skip = ShouldSkip(resource);
        }
        else
        {
            skip = false;
        }
        if (skip)
        {
            return;
        }

        Host.fllg.__nd6f52228beca0a50d98c7ffd(StringDecoder2.GetString(1580487510), StringDecoder2.GetString(1581142674), font.__n36ed031f86baed71a7a0b0b7(), Host.fllf, string.Format(StringDecoder2.GetString(1581145452), DocumentAccess.GetDefaultSettings().__nf86d427408fb6526e79b17c1(font)), true);
        // The map is built only when this check returns false.
        if (Host.fllh.__nee486fe8c6cea3d08d4b2ada())
        {
            return;
        }

        // Spaces in the PostScript name become hyphens, so "Some Font Name" gives
        // "Some-Font-Name".
        string fontName = font.GetPostScriptName().Replace(' ', '-');
        ChartHost cmap = (ChartHost)CMapFactory.Create(RuleSetBase.Builder2.ToUnicode, fontName, true);
        cmap.GetContext().__nf351064114c553d0dcc352ab();
        foreach (FontCharacterKey key in Host.flle.bvqs())
        {
            // A key with a missing or blank style takes the glyph looked up by its font id; if
            // that glyph is missing too, the key adds no mapping.
            if (GlyphHelper.IsMissingOrBlank(key.GetStyle()))
            {
                GlyphInfo glyph = font.GetTextLayout().__n93dd4a7447bd2ce2b2bc8864((int)key.GetFontId());
                if (GlyphHelper.IsMissingOrBlank(glyph))
                {
                    continue;
                }
                key.SetStyle(glyph);
            }
            // Each key adds at most one mapping. A zero symbol with no indices falls back to a
            // looked-up character, mapped only when it is not char.MinValue; otherwise a non-zero
            // symbol is used before the indices.
            if (key.GetSymbol() == 0 && key.GetIndices().Length == 0)
            {
                char symbol = font.GetTextLayout().__nfa5be61e9368224d06f1ba54((int)key.GetFontId(), true);
                if (symbol != char.MinValue)
                {
                    key.SetSymbol(symbol);
                    cmap.GetContext().__n472430217e245aacbc8e49db(key.GetFontId(), symbol);
                }
            }
            else if (key.GetSymbol() != 0)
            {
                cmap.GetContext().__n472430217e245aacbc8e49db(key.GetFontId(), key.GetSymbol());
            }
            else
            {
                cmap.GetContext().__n472430217e245aacbc8e49db(key.GetFontId(), key.GetIndices());
            }
        }
        cmap.GetContext().__n7b452a8d4d69a0ded2d5b6f3();

        LutTextWriter writer = new LutTextWriter(font);
        PdfStream stream = PdfObjectFactory.CreateStream((DocumentContext)font);
        IChannelState dictionary = PdfObjectFactory.CreateDictionaryWithParent((DocumentContext)font, font.__nbf4de1c10f1baece75e16c6f().__nf1f94fae131207b915e21028(), 0, (IStreamObject)stream);
        // The serialized map is compressed first, and the same filter kind is passed alongside the
        // encoded bytes when the stream content is set.
        byte[] encoded = ObjectFactory8.Create(ObjectKind3.FlateDecode).__n05e90b80aeaa85553735c909(writer.Serialize(cmap), Array.Empty<object>());
        cmap.SetLayout(dictionary.GetAbma());
        cmap.GetLayout().__n4f75e3a1f49340b3f262d0dc().__nf3c2f16d2017e273fd2cbc9a(ResultFactory3.CreateByKind(ObjectKind3.FlateDecode), cmap.GetLayout(), new MemoryStream(encoded));
        font.SetOwner(cmap);
    }

    protected override bool IsEligibleForRebuild(SpectrumChannel channel)
    {
        // A null descriptor or a set Symbolic flag returns false, letting the rebuild go ahead; a
        // true result stops it.
        if (channel.__nd86d8eada2174952ac675c12() == null || (channel.__nd86d8eada2174952ac675c12().__n2a0fe4756f2d95c2c962a1ce() & FontFlags.Symbolic) != 0)
        {
            return false;
        }
        if (GlyphHelper.IsSpecialFontName(channel))
        {
            return true;
        }
        return (channel.__nd86d8eada2174952ac675c12().__n2a0fe4756f2d95c2c962a1ce() & FontFlags.Symbolic) == 0;
    }

    protected bool ShouldSkip(ResourceElement resource)
    {
        return HasAllGlyphNames(resource);
    }
}
