/// <summary>
/// Measured text with ascent, descent, size and length, plus an IsWithin check on a double.
/// </summary>
internal interface ITextMetrics
{
    string Text();
    float Ascent();
    float Descent();
    int Width();
    int Height();
    int Length();
    bool IsWithin(double value);
}
