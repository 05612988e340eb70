/// <summary>
/// Fluent path builder: every method returns IPathBuilder4, so calls chain, for example
/// MoveTo(0,0).LineTo(10,0).LineTo(10,10).Close() builds a closed triangle in one expression.
/// QuadraticTo and ArcTo take two points each, CubicTo takes three, and RectTo takes a corner with
/// a width and height. Translate, Scale and Rotate take no arguments.
/// </summary>
internal interface IPathBuilder4 : IMatrixBase2
{
    IPathBuilder4 QuadraticTo(double x1, double y1, double x2, double y2);
    IPathBuilder4 LineTo(double x, double y);
    IPathBuilder4 MoveTo(double x, double y);
    IPathBuilder4 CubicTo(double x1, double y1, double x2, double y2, double x3, double y3);
    IPathBuilder4 ArcTo(double x1, double y1, double x2, double y2);
    IPathBuilder4 RectTo(double x, double y, double width, double height);
    IPathBuilder4 Close();
    IPathBuilder4 Stroke();
    IPathBuilder4 Fill();
    IPathBuilder4 Clip();
    IPathBuilder4 Shade();
    IPathBuilder4 Dash();
    IPathBuilder4 Reset();
    IPathBuilder4 Save();
    IPathBuilder4 Restore();
    IPathBuilder4 Translate();
    IPathBuilder4 Scale();
    IPathBuilder4 Rotate();
}
