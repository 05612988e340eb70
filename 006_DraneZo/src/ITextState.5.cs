/// <summary>
/// Cloneable, resettable and disposable text state holding position, line width, color, font size,
/// rendering mode, character and word spacing, and an arbitrary tag object. It exposes a matrix and
/// its inverse, and Multiply takes and returns an IMatrix.
/// </summary>
internal interface ITextState : ICloneableResource, IResettable, System.ICloneable, System.IDisposable
{
    double GetX();

    void SetX(double value);

    double GetY();

    void SetY(double value);

    double GetLineWidth();

    void SetLineWidth(double value);

    IElementContext GetColor();

    void SetColor(IElementContext value);

    double GetFontSize();

    void SetFontSize(double value);

    DraneZo.Text.TextRenderingMode GetRenderingMode();

    void SetRenderingMode(DraneZo.Text.TextRenderingMode value);

    double GetCharSpacing();

    void SetCharSpacing(double value);

    double GetWordSpacing();

    void SetWordSpacing(double value);

    IMatrix GetMatrix();

    IMatrix GetInverseMatrix();

    object GetTag();

    void SetTag(object value);

    IMatrix Multiply(IMatrix matrix);
}
