/// <summary>
/// Font name, ascent, descent, weight, flags, style code and a size support check.
/// </summary>
interface ITextMetrics {
    string GetFontName();

    float GetAscent();

    float GetDescent();

    int GetWeight();

    int GetFlags();

    int GetStyleCode();

    bool IsSizeSupported(double size);
}
