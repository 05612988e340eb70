/// <summary>
/// Sets a point's x, y, width, height, left and top, and reads back x, y, left, top and right. It
/// can also take the point from transform state, optionally through a transformer.
/// </summary>
internal interface IPointSetter
{
    void SetPoint(ITransformState state, ITransformer transformer);

    void SetX(double x);

    void SetY(double y);

    void SetPoint(ITransformState state);

    double GetX();

    void SetWidth(double width);

    double GetY();

    void SetHeight(double height);

    double GetLeft();

    void SetLeft(double left);

    double GetTop();

    void SetTop(double top);

    double GetRight();
}
