/// <summary>
/// Wraps the state in a GlyphMapper2 only when it is a FontObject whose text settings are a
/// UnicodeMap. Any other state, or any exception, yields null.
/// </summary>
internal static class WrapperFactory3
{
    public static IRuleEvaluator Wrap(ITextRenderingState state, FontFile2 fontFile)
    {
        try
        {
            if (state is FontObject)
            {
                return state.GetTextSettings() is UnicodeMap ? new GlyphMapper2((FontObject)state, fontFile) : null;
            }
        }
        catch (System.Exception)
        {
            return null;
        }
        return null;
    }
}
