/*
 * Disposable, read-only view of a drawing style: GDI+ fill and clip fill modes, brush and pen,
 * transform matrix, line join, cap, miter limit and dash pattern, plus text, decoration, border,
 * margin, padding, size and position values. Every member is a getter, so nothing in this
 * interface changes a style. The Matrix it returns is a System.Drawing.Drawing2D type, which is
 * itself disposable.
 */
using System;
using System.Drawing.Drawing2D;


internal interface IGraphicsStyle : IDisposable
{
  FillMode GetFillMode();

  FillMode GetClipFillMode();

  BrushPaint GetBrush();

  BrushPaint GetPen();

  Matrix GetTransform();

  Calc GetFont();

  Calc GetFontStyle();

  LineJoin GetLineJoin();

  float GetMiterLimit();

  LineCap GetLineCap();

  Calc GetTextBrush();

  float[] GetDashPattern();

  Calc GetShadow();

  Calc GetGlow();

  Calc GetBorder();

  Calc GetFill();

  Calc GetStroke();

  Calc GetOutline();

  Calc GetHighlight();

  Calc GetUnderline();

  Calc GetStrikeout();

  Calc GetBackground();

  Calc GetForeground();

  Element3 GetOffset();

  Calc GetIndent();

  float GetLeftMargin();

  float GetRightMargin();

  float GetTopMargin();

  Element3 GetPadding();

  RenderableElement GetAlignment();

  SvgMarkerElement GetLeftBorder();

  SvgMarkerElement GetRightBorder();

  SvgMarkerElement GetTopBorder();

  Element3 GetBottomBorder();

  IValueList2 GetLayout();

  Element3 GetSize();

  Element3 GetPosition();
}
