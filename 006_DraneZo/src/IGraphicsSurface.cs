/*
 * Drawing surface for glyphs, arcs, curves, ellipses, rectangles, dash patterns and images, plus a
 * flush and an empty-clip test; every shape call except DrawImage also takes a stroke flag.
 */
using System.Drawing;

internal interface IGraphicsSurface {
  void Flush () ; 
  void DrawGlyphs ( char[] chars, int[] codes, int[] advances, bool stroke ) ; 
  /// <summary>
  /// Arc, curve and ellipse calls share one signature: a bounding rectangle, a start point, an end
  /// point and the stroke flag.
  /// </summary>
  void DrawArc ( RectangleF bounds, PointF start, PointF end, bool stroke ) ; 
  void DrawDashes ( float[]     pattern, bool stroke                                     ) ; 
  void DrawCurve ( RectangleF bounds, PointF start, PointF end, bool stroke ) ; 
  void FillRect ( RectangleF bounds, bool stroke                                     ) ; 
  void StrokeRect ( RectangleF bounds, bool stroke                                     ) ; 
  /// <summary>
  /// Rounded rectangles take separate x and y radii.
  /// </summary>
  void DrawRoundRect ( RectangleF bounds, float radiusX, float radiusY, bool stroke ) ; 
  void DrawEllipse ( RectangleF bounds, PointF start, PointF end, bool stroke ) ; 
  void DrawImage ( IBitmapSource image                                          ) ; 
  bool IsClipEmpty (                                            ) ; 
}
