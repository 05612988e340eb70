/// <summary>
/// Text buffer holding whole text, a list of lines and a VisitItemAJ range, each settable.
/// </summary>
internal interface ITextBuffer3 {
    string GetText();
    void SetText(string text);
    System.Collections.Generic.List<string> GetLines();
    void SetLines(System.Collections.Generic.List<string> lines);
    VisitItemAJ GetRange();
    void SetRange(VisitItemAJ range);
}
