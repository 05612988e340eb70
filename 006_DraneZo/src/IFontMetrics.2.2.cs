/// <summary>
/// Family, size, and pairwise kerning and advance lookups; WithSize gives metrics at another size.
/// </summary>
internal interface IFontMetrics {
    string GetFamilyName();
    IFontMetrics WithSize(float size);
    float GetSize();
    float GetKerning(int first, int second);
    float GetAdvance(int first, int second);
}
