/// <summary>
/// Bounds with a color, a brush, a width and a settable height, and ToString declared again.
/// </summary>
internal interface ITextStyle : IBounds
{
    apv GetColor();
    double GetWidth();
    double GetHeight();
    void SetHeight(double p0);
    twk GetBrush();
    string ToString();
}
