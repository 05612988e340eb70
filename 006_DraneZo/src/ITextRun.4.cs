/// <summary>
/// Text run node with a bold flag, font name and font object, language, text and value, indexed
/// character access with an existence check, length, metrics and trimming. It also redeclares
/// ToString.
/// </summary>
internal interface ITextRun : IDocumentNode
{
    bool IsBold();

    void SetBold(bool p0);

    string GetFontName();

    string GetText();

    string GetLanguage();

    char GetCharAt(int index);

    bool HasCharAt(int index);

    IStringOps GetFont();

    void SetFont(IStringOps p0);

    int GetLength();

    mta GetMetrics();

    void Trim();

    string GetValue();

    void SetValue(string text);

    string ToString();
}
