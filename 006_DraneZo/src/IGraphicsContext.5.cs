/*
 * Defines a cloneable, disposable drawing-state contract. It covers a transform matrix, brush and
 * pen, line width, cap, join and miter limit, dash array and phase, flatness and smoothness,
 * rendering intent, blend mode, fill and stroke colours, font, clip path, soft mask and an
 * anti-aliasing switch. A Restore call completes the set.
 */
using System;

internal interface IGraphicsContext : IBufferView, IPaintable, System.ICloneable, System.IDisposable
{
    IMatrix GetTransform();
    BrushValue GetBrush();
    void SetBrush(BrushValue brush);
    BlendMode GetPen();
    void SetPen(BlendMode pen);
    double GetLineWidth();
    void SetLineWidth(double width);
    LineCapStyle GetLineCap();
    void SetLineCap(LineCapStyle cap);
    LineJoinStyle GetLineJoin();
    void SetLineJoin(LineJoinStyle join);
    /// <summary>
    /// The dash array and dash phase have separate accessors, so a caller that changes the dash
    /// pattern sets both.
    /// </summary>
    float[] GetDashArray();
    void SetDashArray(float[] dashes);
    float GetDashPhase();
    void SetDashPhase(float phase);
    float GetMiterLimit();
    void SetMiterLimit(float limit);
    float GetFlatness();
    void SetFlatness(float flatness);
    float GetSmoothness();
    void SetSmoothness(float smoothness);
    INodeSet GetRenderingIntent();
    void SetRenderingIntent(INodeSet intent);
    IGraphicsPath GetBlendMode();
    void SetBlendMode(IGraphicsPath mode);
    /// <summary>
    /// Fill and stroke colours are stored separately, both as IByteCursor values.
    /// </summary>
    IByteCursor GetFillColor();
    void SetFillColor(IByteCursor color);
    IByteCursor GetStrokeColor();
    void SetStrokeColor(IByteCursor color);
    /// <summary>
    /// Font and clip path share the EntryCursor type.
    /// </summary>
    EntryCursor GetFont();
    void SetFont(EntryCursor font);
    EntryCursor GetClipPath();
    void SetClipPath(EntryCursor clipPath);
    IEmptyCheck GetSoftMask();
    void SetSoftMask(IEmptyCheck mask);
    bool IsAntiAliased();
    void SetAntiAliased(bool antiAliased);
    void Restore();
}
