/*
 * COM-visible, disposable drawing surface. It holds a transform and a clip region and can save and
 * restore its state. It builds paths from moves, lines, curves and rectangles, fills or strokes
 * them with roh styles, and draws strings, outlined strings and encoded images.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

[ComVisible(true)]
[pmt(kar.All)]
internal interface IGraphicsContext3 : IDisposable
{
  csg GetTransformMatrix();

  ele GetClipRegion();

  void Save();

  void Restore();

  void SetPen(yud pen);

  void BeginPath();

  void SetPageSize(SizeF size);

  void ClosePath();

  bool IsPointInside(Node node, RectangleF bounds);

  void FillPath(Node node);

  void StrokePath();

  void MoveTo(PointF point);

  void LineTo(PointF point);

  void AddRectangle(RectangleF rect);

  /// <summary>
  /// The control points come before the end point, and all three are absolute PointF values.
  /// </summary>
  void CurveTo(PointF control1, PointF control2, PointF end);

  void Flush();

  void SetStroke(roh style);

  void SetBrush(roh style);

  void SetFill(roh style);

  void DrawString(string text, PointF location);

  void DrawStringOutline(string text, PointF location);

  void DrawImage(byte[] data, nms format, RectangleF bounds);

  /// <summary>
  /// Dispose is declared again even though IDisposable already requires it; one public Dispose
  /// method in an implementation satisfies both declarations.
  /// </summary>
  void Dispose();
}
