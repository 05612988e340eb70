/// <summary>
/// Mutable graphics and text state held as getter and setter pairs: font size, name and text
/// source, leading, word and character spacing, rise, horizontal scaling, rendering mode, color,
/// fill and stroke sources, line width, cap, join, miter limit, dash pattern, knockout, blend mode,
/// gamma and flatness. The path is getter-only, while the clip path can be replaced with
/// SetClipPath or extended with AppendClipPath.
/// </summary>
[pmt((kar)2)]
internal interface IRenderSettings2
{
    float GetFontSize();
    void SetFontSize(float value);
    float GetLeading();
    void SetLeading(float value);
    float GetWordSpacing();
    void SetWordSpacing(float value);
    System.Drawing.Color GetColor();
    void SetColor(System.Drawing.Color value);
    string GetFontName();
    void SetFontName(string value);
    /// <summary>
    /// Line cap, line join and rendering mode are typed short rather than enums, so callers pass
    /// raw numeric codes.
    /// </summary>
    short GetLineCap();
    void SetLineCap(short value);
    short GetLineJoin();
    void SetLineJoin(short value);
    float GetMiterLimit();
    void SetMiterLimit(float value);
    bool GetKnockout();
    void SetKnockout(bool value);
    short GetRenderingMode();
    void SetRenderingMode(short value);
    float GetRise();
    void SetRise(float value);
    string GetBlendMode();
    void SetBlendMode(string value);
    float GetCharacterSpacing();
    void SetCharacterSpacing(float value);
    IFillSource GetFillSource();
    void SetFillSource(IFillSource value);
    ITextSource GetFont();
    void SetFont(ITextSource value);
    float GetHorizontalScaling();
    void SetHorizontalScaling(float value);
    ikg GetTextState();
    void SetTextState(ikg value);
    ult GetFill();
    void SetFill(ult value);
    float GetLineWidth();
    void SetLineWidth(float value);
    float[] GetDashPattern();
    void SetDashPattern(float[] value);
    fof GetStroke();
    void SetStroke(fof value);
    float GetGamma();
    void SetGamma(float value);
    float GetFlatness();
    void SetFlatness(float value);
    IFillSource GetStrokeSource();
    void SetStrokeSource(IFillSource value);
    wql GetPath();
    aafj GetClipPath();
    void SetClipPath(aafj value);
    void AppendClipPath(aafj value);
}
