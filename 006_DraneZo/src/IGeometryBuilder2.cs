/*
 * Fluent builder for path geometry in which every method returns IGeometryBuilder2, so calls such
 * as Begin().MoveTo(0, 0).LineTo(10, 0).Close().End() chain.
 */
#region Types

internal interface IGeometryBuilder2 : IDocumentNode4
{
    IGeometryBuilder2 Rect(double x, double y, double width, double height);
    IGeometryBuilder2 MoveTo(double x, double y);
    IGeometryBuilder2 LineTo(double x, double y);
    /// <summary>
    /// BezierTo takes two control points and then the end point, and QuadTo takes one control point
    /// and then the end point.
    /// </summary>
    IGeometryBuilder2 BezierTo(double x1, double y1, double x2, double y2, double x3, double y3);
    IGeometryBuilder2 QuadTo(double x1, double y1, double x2, double y2);
    IGeometryBuilder2 ArcTo(double x1, double y1, double x2, double y2);
    IGeometryBuilder2 Close();
    IGeometryBuilder2 Begin();
    IGeometryBuilder2 End();
    IGeometryBuilder2 Save();
    IGeometryBuilder2 Restore();
    IGeometryBuilder2 Translate();
    IGeometryBuilder2 Rotate();
    IGeometryBuilder2 Scale();
    IGeometryBuilder2 Skew();
    IGeometryBuilder2 Transform();
    IGeometryBuilder2 Reset();
    IGeometryBuilder2 Clone();
}
#endregion
