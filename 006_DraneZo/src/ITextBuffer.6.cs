/// <summary>
/// Declares a text buffer with empty and dirty state, character and whitespace checks by index,
/// length, a settable cursor, line text, summary, clearing and appending.
/// </summary>
internal interface ITextBuffer : PdfObject
{
    bool IsEmpty();
    void SetDirty(bool dirty);
    string GetText();
    string GetName();
    string GetContent();
    char GetCharAt(int index);
    bool IsWhiteSpaceAt(int index);
    ITextNormalizer GetCursor();
    void SetCursor(ITextNormalizer cursor);
    int GetLength();
    IIndexSource GetIndexSource();
    void Clear();
    string GetLineText();
    void Append(string text);
    string GetSummary();
    string ToString();
}
