/// <summary>
/// Extends ITextNormalizer. Format trims the start or end of the text as flagged. Split and
/// GetElement each have an overload that adds a bool, and Locate fills the caller's CharSet through
/// a ref argument.
/// </summary>
internal interface ITextMeasurer : ITextNormalizer
{
    FontInfo GetFontInfo();
    void Reset();
    string Format(string text, bool trimStart, bool trimEnd);
    void Append(ITextSpan span, bool flag);
    char GetCharAt(int index, bool flag);
    void Locate(int index, bool flag, ref CharSet charSet);
    ElementRef[] Split(ITextSpan span);
    ElementRef[] Split(ITextSpan span, bool flag);
    ElementRef GetElement(int index);
    ElementRef GetElement(int index, bool flag);
}
