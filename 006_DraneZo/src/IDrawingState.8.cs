/// <summary>
/// Mutable drawing and text state. Line width, miter limit, flatness, dash, character and word
/// spacing, horizontal scaling and rendering mode each have a getter and a setter. Fill and stroke
/// colors are only exposed through getters, as IMatrix values. Blend takes an IMatrix and returns
/// one, GetTag and SetTag carry an arbitrary object, and the state is both cloneable and
/// disposable.
/// </summary>
internal interface IDrawingState : IDocumentRange, hrv, System.ICloneable, System.IDisposable
{
    double GetLineWidth();
    void SetLineWidth(double p0);
    double GetMiterLimit();
    void SetMiterLimit(double p0);
    double GetFlatness();
    void SetFlatness(double p0);
    IDocumentContext3 GetDash();
    void SetDash(IDocumentContext3 p0);
    double GetCharSpacing();
    void SetCharSpacing(double p0);
    DraneZo.Text.TextRenderingMode GetRenderingMode();
    void SetRenderingMode(DraneZo.Text.TextRenderingMode p0);
    double GetWordSpacing();
    void SetWordSpacing(double p0);
    double GetHorizontalScaling();
    void SetHorizontalScaling(double p0);
    IMatrix GetFillColor();
    IMatrix GetStrokeColor();
    object GetTag();
    void SetTag(object p0);
    IMatrix Blend(IMatrix p0);
}
