/// <summary>
/// Text measuring contract exposing the text, a WithSize variant, the total width, and span
/// measures along X and Y between start and end.
/// </summary>
internal interface ITextMetrics
{
    string GetText();
    ITextMetrics WithSize(float size);
    float GetWidth();
    float MeasureX(int start, int end);
    float MeasureY(int start, int end);
}
