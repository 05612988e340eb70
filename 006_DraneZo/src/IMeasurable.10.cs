/// <summary>
/// Font metrics by name and size that can be scaled by a factor, with kerning and advance between
/// two integer codes.
/// </summary>
internal interface IMeasurable
{
    string GetFontName();
    IMeasurable ScaleBy(float factor);
    float GetSize();
    float GetKerningAt(int left, int right);
    float GetAdvanceAt(int left, int right);
}
