/*
 * Painting state that exposes layers, clip, pen, text style, fill, layout, metrics, settings and
 * transform, plus a current position. Move changes the position from x, y and a relative flag, and
 * Reset is also available.
 */
using System.Drawing;

interface IPaintContext {
  FormatCollection<IPdfValue> Layers();
  ClipShape Clip();
  PenStyle Pen();
  TextStyleInfo TextStyle();
  ShapeFill Fill();
  ShapeLayout Layout();
  ShapeMetrics Metrics();
  LayoutSettings2 Settings();
  ShapeTransform Transform();
  PointF Position();
  void Move(float x, float y, bool relative);
  void Reset();
}
