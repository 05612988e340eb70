/// <summary>
/// Every method returns IPathBuilder2, so segment calls such as MoveTo, LineTo, QuadTo and CurveTo
/// can be chained with painting calls like StrokePath, FillPath and ClipPath. Save, Restore and the
/// parameterless matrix operations can join the same chain. QuadTo and ArcTo take two points,
/// CurveTo takes three, and RectTo takes an origin plus a width and height.
/// </summary>
internal interface IPathBuilder2 : IPageFactory
{
    IPathBuilder2 QuadTo(double x1, double y1, double x2, double y2);

    IPathBuilder2 LineTo(double x, double y);

    IPathBuilder2 MoveTo(double x, double y);

    IPathBuilder2 CurveTo(double x1, double y1, double x2, double y2, double x3, double y3);

    IPathBuilder2 ArcTo(double x1, double y1, double x2, double y2);

    IPathBuilder2 RectTo(double x, double y, double width, double height);

    IPathBuilder2 ClosePath();

    IPathBuilder2 StrokePath();

    IPathBuilder2 FillPath();

    IPathBuilder2 ClipPath();

    IPathBuilder2 Save();

    IPathBuilder2 Restore();

    IPathBuilder2 TransformMatrix();

    IPathBuilder2 ScaleMatrix();

    IPathBuilder2 RotateMatrix();

    IPathBuilder2 TranslateMatrix();

    IPathBuilder2 ResetMatrix();

    IPathBuilder2 EndPath();
}
