/// <summary>
/// Mutable graphics state read and changed through paired getters and setters. It covers size and
/// position, color, font name and style, draw mode, spacing, a flag, render kind, scale, text,
/// rotation, fill and stroke brushes, an image source, opacity, paper size, line cap, dashes and
/// embedding kind. GetLength is read-only. Geometry and SetGeometry read and write an AffineMatrix,
/// and Transform accepts one too.
/// </summary>
internal interface IGraphicsState
{
    float GetWidth();

    void SetWidth(float value);

    float GetHeight();

    void SetHeight(float value);

    float GetSize();

    void SetSize(float value);

    System.Drawing.Color GetColor();

    void SetColor(System.Drawing.Color value);

    string GetFontName();

    void SetFontName(string value);

    FontStyleKind GetFontStyle();

    void SetFontStyle(FontStyleKind value);

    DrawMode GetMode();

    void SetMode(DrawMode value);

    float GetSpacing();

    void SetSpacing(float value);

    bool GetFlag();

    void SetFlag(bool value);

    RenderKind GetKind();

    void SetKind(RenderKind value);

    float GetScale();

    void SetScale(float value);

    string GetText();

    void SetText(string value);

    float GetRotation();

    void SetRotation(float value);

    IBrushBase GetFill();

    void SetFill(IBrushBase value);

    IImageSource GetSenary();

    void SetSenary(IImageSource value);

    float GetOpacity();

    void SetOpacity(float value);

    PaperSize GetPaperSize();

    void SetPaperSize(PaperSize value);

    LineCapKind GetLineCap();

    void SetLineCap(LineCapKind value);

    float GetDashOffset();

    void SetDashOffset(float value);

    /// <summary>
    /// The dash pattern is a float array, and DashOffset is kept next to it.
    /// </summary>
    float[] GetDashPattern();

    void SetDashPattern(float[] value);

    EmbeddingKind GetEmbedding();

    void SetEmbedding(EmbeddingKind value);

    float GetLeft();

    void SetLeft(float value);

    float GetTop();

    void SetTop(float value);

    IBrushBase GetStroke();

    void SetStroke(IBrushBase value);

    LengthInfo GetLength();

    AffineMatrix Geometry();

    void SetGeometry(AffineMatrix value);

    void Transform(AffineMatrix value);
}
