/// <summary>
/// Shape style contract in which most settings are a getter method paired with a same-named setter
/// overload, covering line, fill, font, layout, border and effect values. Padding and Background
/// share ITypedResource, while Fill uses IStreamSource. Effects has only a getter.
/// </summary>
internal interface IShapeStyle2
{
    float LineWidth();
    void LineWidth(float value);
    float OffsetX();
    void OffsetX(float value);
    float OffsetY();
    void OffsetY(float value);
    System.Drawing.Color FillColor();
    void FillColor(System.Drawing.Color value);
    string FontName();
    void FontName(string value);
    IAlignment Alignment();
    void Alignment(IAlignment value);
    IBorder Border();
    void Border(IBorder value);
    float Opacity();
    void Opacity(float value);
    bool IsVisible();
    void IsVisible(bool value);
    IMargin Margin();
    void Margin(IMargin value);
    float Height();
    void Height(float value);
    string Label();
    void Label(string value);
    float Width();
    void Width(float value);
    ITypedResource Padding();
    void Padding(ITypedResource value);
    IStreamSource Fill();
    void Fill(IStreamSource value);
    float Size();
    void Size(float value);
    IDocumentInfo Shadow();
    void Shadow(IDocumentInfo value);
    IUnderline Underline();
    void Underline(IUnderline value);
    float Spacing();
    void Spacing(float value);
    /// <summary>
    /// DashPattern is read and set as a whole float array rather than as single dash lengths.
    /// </summary>
    float[] DashPattern();
    void DashPattern(float[] value);
    IGradient Gradient();
    void Gradient(IGradient value);
    float Rotation();
    void Rotation(float value);
    float Scale();
    void Scale(float value);
    ITypedResource Background();
    void Background(ITypedResource value);
    IEffects Effects();
    IMatrix2D Outline();
    /// <summary>
    /// Outline can be set in two ways: through SetOutline, or through the Outline overload that
    /// takes a matrix argument, both of type IMatrix2D.
    /// </summary>
    void SetOutline(IMatrix2D value);
    void Outline(IMatrix2D matrix);
}
