/// <summary>
/// Holds text drawing state that can be cloned and disposed: character and word spacing, horizontal
/// scale, font and font size, rendering mode, leading and rise, each with a getter and a setter. It
/// also gives read-only text and line matrices and an opaque state object, and ConcatMatrix takes a
/// matrix and returns one.
/// </summary>
internal interface ITextState : IMatrixTransform2, IFilterRegistry, System.ICloneable, System.IDisposable
{
    double GetCharacterSpacing();

    void SetCharacterSpacing(double value);

    double GetWordSpacing();

    void SetWordSpacing(double value);

    double GetHorizontalScale();

    void SetHorizontalScale(double value);

    apv GetFont();

    void SetFont(apv font);

    double GetFontSize();

    void SetFontSize(double value);

    DraneZo.Text.TextRenderingMode GetRenderingMode();

    void SetRenderingMode(DraneZo.Text.TextRenderingMode mode);

    double GetLeading();

    void SetLeading(double value);

    double GetRise();

    void SetRise(double value);

    IMatrix2 GetTextMatrix();

    IMatrix2 GetLineMatrix();

    object GetState();

    void SetState(object state);

    IMatrix2 ConcatMatrix(IMatrix2 matrix);
}
