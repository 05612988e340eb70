/// <summary>
/// A bounds-measured text shape that reports its width and style and has an ascent that can be read
/// and set.
/// </summary>
internal interface IMeasuredShape : IBoundsMeasure
{
    ITextShape GetShape();

    double GetWidth();

    double GetAscent();

    void SetAscent(double value);

    ShapeStyle GetStyle();

    string ToString();
}
