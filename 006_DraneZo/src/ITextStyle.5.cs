/// <summary>
/// Text style with getter and setter pairs for font size, spacing, horizontal scaling, leading,
/// rise, line width, opacity and underline; Scale returns an ITextStyle for a factor, and an index
/// and key identify the style.
/// </summary>
internal interface ITextStyle
{
    ITextStyle Scale(float factor);
    int GetStyleIndex();
    string GetKey();
    float GetFontSize();
    void SetFontSize(float value);
    float GetCharacterSpacing();
    void SetCharacterSpacing(float value);
    float GetWordSpacing();
    void SetWordSpacing(float value);
    float GetHorizontalScaling();
    void SetHorizontalScaling(float value);
    float GetLeading();
    void SetLeading(float value);
    float GetRise();
    void SetRise(float value);
    float GetLineWidth();
    void SetLineWidth(float value);
    float GetOpacity();
    void SetOpacity(float value);
    bool IsUnderlined();
    void SetUnderlined(bool value);
}
