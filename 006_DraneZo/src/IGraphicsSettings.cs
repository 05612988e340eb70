/*
 * Holds a full graphics state as get and set pairs covering background, blend mode, opacity, dash
 * pattern and dash array, line width, miter limit, x and y scale, offset, position, size, bounds,
 * range and visibility. Foreground has no setter. Reset is declared alongside the inherited
 * ICloneable and IDisposable contracts.
 */
using System;
using System.Drawing;

internal interface IGraphicsSettings : IDocumentStream, IHandlerRegistry2, ICloneable, IDisposable
{
    IMatrix2D Foreground();
    IGraphicsState5 Background();
    void SetBackground(IGraphicsState5 background);
    BlendMode Border();
    void SetBorder(BlendMode border);
    double Opacity();
    void SetOpacity(double opacity);
    IDashPattern Shadow();
    void SetShadow(IDashPattern shadow);
    IRenderMode Transform();
    void SetTransform(IRenderMode transform);
    /// <summary>
    /// Dashes is a raw float array kept separate from the IDashPattern that Shadow returns.
    /// </summary>
    float[] Dashes();
    void SetDashes(float[] dashes);
    float LineWidth();
    void SetLineWidth(float width);
    float MiterLimit();
    void SetMiterLimit(float limit);
    float ScaleX();
    void SetScaleX(float scale);
    float ScaleY();
    void SetScaleY(float scale);
    IChainable Margin();
    void SetMargin(IChainable margin);
    IGraphicsPath Padding();
    void SetPadding(IGraphicsPath padding);
    tuh Offset();
    void SetOffset(tuh offset);
    tuh Position();
    void SetPosition(tuh position);
    IImageData Size();
    void SetSize(IImageData size);
    IImageData Bounds();
    void SetBounds(IImageData bounds);
    IRangeState Range();
    void SetRange(IRangeState range);
    bool Visible();
    void SetVisible(bool visible);
    void Reset();
}
