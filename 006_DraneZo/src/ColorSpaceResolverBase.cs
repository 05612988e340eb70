/*
 * Resolves a property to a CssValue by its numeric kind. Kinds 24 and 36 wrap the raw text in a
 * vd, kind 35 looks the text up via fixh, and any other kind throws.
 */
using System;

internal abstract class ColorSpaceResolverBase : KeywordSource
{
    public override CssValue __nda4824ecda22a16509f8b61c(PropertyInfo2 property, Context context)
    {
        switch (property.__n5b990dbc0201789b50e9b86c())
        {
            case 24:
            case 36:
                return new vd(property.__n0b1fc760cfb0866ccf0a17cd());
            case 35:
            {
                // The text is lowercased before lookup. A null result throws with the text as
                // first given.
                CssValue value = __nb4bf8896860c16dec4ace73c().fixh(property.__n0b1fc760cfb0866ccf0a17cd().ToLowerInvariant());
                if (value == null)
                {
                    throw ErrorFactory.gawc(property.__n0b1fc760cfb0866ccf0a17cd());
                }

                return value;
            }
            default:
                throw tso.fgag(property.__n5b990dbc0201789b50e9b86c());
        }
    }
}
