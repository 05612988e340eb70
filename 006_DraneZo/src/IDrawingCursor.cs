/*
 * Drawing cursor contract that holds a position, as a PointF or as X and Y, and a closed flag. It
 * measures requests or segments and creates fill and stroke builders.
 */
using System.Drawing;

internal interface IDrawingCursor
{
    PointF Measure(MeasureRequest request);

    double Measure(PathSegment segment, bool closed);

    void MoveTo(double x, double y);

    PointF GetPosition();

    void SetPosition(PointF position);

    IWidthProvider GetPath();

    [TransfersOwnership(true)]
    FillBuilder CreateFill();

    [TransfersOwnership(true)]
    StrokeBuilder CreateStroke(IColorTransform transform, StrokeOptions options);

    double GetX();

    double GetY();

    bool IsClosed();

    void SetClosed(bool closed);
}
