/// <summary>
/// Graphics state holding a font, line width, miter limit, primary and secondary colors, and
/// flatness. Only line width and flatness have setters.
/// </summary>
internal interface IGraphicsState
{
    StyledElement3 GetFont();

    double GetLineWidth();

    void SetLineWidth(double width);

    double GetMiterLimit();

    ColorValue3 GetColor();

    IPoint3Source GetSecondaryColor();

    double GetFlatness();

    void SetFlatness(double flatness);

    string ToString();
}
