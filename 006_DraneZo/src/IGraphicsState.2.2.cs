using DraneZo;

using DraneZo.Text;

using DraneZo.Annotations;

using DraneZo.Forms;

using DraneZo.Operators;

/// <summary>
/// Holds line, text and font settings plus the current matrix and the text matrix. Numeric settings
/// are doubles, and the font is stored as object. Cloning comes from ICloneable.
/// </summary>
internal interface IGraphicsState : ICloneableStream, hxw, System.ICloneable, System.IDisposable {
    double GetLineWidth();

    void SetLineWidth(double arg0);

    double GetMiterLimit();

    void SetMiterLimit(double arg0);

    double GetFlatness();

    void SetFlatness(double arg0);

    IElementNode2 GetState();

    void SetState(IElementNode2 arg0);

    double GetFontSize();

    void SetFontSize(double arg0);

    DraneZo.Text.TextRenderingMode GetRenderingMode();

    void SetRenderingMode(DraneZo.Text.TextRenderingMode arg0);

    double GetCharSpacing();

    void SetCharSpacing(double arg0);

    double GetWordSpacing();

    void SetWordSpacing(double arg0);

    IMatrix GetMatrix();

    IMatrix GetTextMatrix();

    object GetFont();

    void SetFont(object arg0);

    IMatrix Transform(IMatrix arg0);
}
