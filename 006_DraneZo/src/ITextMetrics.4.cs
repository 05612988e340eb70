/// <summary>
/// Font metrics: name, ascent, descent, stem width, glyph count, flags, and a check against a
/// scale.
/// </summary>
internal interface ITextMetrics
    {
        string GetFontName();

        float GetAscent();

        float GetDescent();

        int GetStemWidth();

        int GetGlyphCount();

        int GetFlags();

        bool IsScaled(double scale);
    }
