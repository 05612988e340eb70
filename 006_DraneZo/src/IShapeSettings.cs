/// <summary>
/// Describes a shape's geometry, line style, width, height and filled flag, and takes a parent of
/// type TextJustification.
/// </summary>
internal interface IShapeSettings
{
    void SetParent(TextJustification parent);

    dti GetGeometry();

    double GetWidth();

    void SetWidth(double width);

    double GetHeight();

    void SetHeight(double height);

    zst GetLineStyle();

    bool IsFilled();

    void SetFilled(bool filled);
}
