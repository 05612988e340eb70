/*
 * PDF-style graphics state that holds line, dash, colour, alpha, blend, clip, text-matrix and
 * rendering-intent settings as getter and setter pairs. It is also cloneable and disposable.
 */
using System;

#nullable disable
#pragma warning disable CS1591
internal interface IPdfGraphicsState3 : IDocumentRange, IStateNode, ICloneable, IDisposable
{
  IMatrix GetFont();

  ColorValue GetStrokeColor();

  void SetStrokeColor(ColorValue color);

  BlendMode GetFillColor();

  void SetFillColor(BlendMode color);

  double GetLineWidth();

  void SetLineWidth(double width);

  LineCap GetLineCap();

  void SetLineCap(LineCap cap);

  LineJoin GetLineJoin();

  void SetLineJoin(LineJoin join);

  /// <summary>
  /// Dash array and dash phase are set separately. In PDF the phase is the offset into the pattern
  /// where stroking starts, so an array of 3 2 with a phase of 1 draws the first dash for 2 units,
  /// not 3.
  /// </summary>
  float[] GetDashArray();

  void SetDashArray(float[] dashArray);

  float GetDashPhase();

  void SetDashPhase(float phase);

  /// <summary>
  /// In PDF the miter limit caps the ratio of miter length to line width; past that ratio a join is
  /// bevelled.
  /// </summary>
  float GetMiterLimit();

  void SetMiterLimit(float limit);

  float GetFlatness();

  void SetFlatness(float flatness);

  float GetOpacity();

  void SetOpacity(float opacity);

  IVisitorNode GetBlendMode();

  void SetBlendMode(IVisitorNode mode);

  IPathRenderer GetSoftMask();

  void SetSoftMask(IPathRenderer mask);

  IByteCursor GetClipPath();

  void SetClipPath(IByteCursor clipPath);

  IByteCursor GetTextMatrix();

  void SetTextMatrix(IByteCursor matrix);

  /// <summary>
  /// Stroke alpha and fill alpha are kept apart, so a shape can have an opaque outline over a
  /// translucent fill.
  /// </summary>
  ISampleSource GetStrokeAlpha();

  void SetStrokeAlpha(ISampleSource alpha);

  ISampleSource GetFillAlpha();

  void SetFillAlpha(ISampleSource alpha);

  IRenderingIntentState GetRenderingIntent();

  void SetRenderingIntent(IRenderingIntentState intent);

  bool GetOverprint();

  void SetOverprint(bool overprint);

  void Reset();
}
