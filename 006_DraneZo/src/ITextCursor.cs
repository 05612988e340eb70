/*
 * Stateful text reader: reads a line, a token or the rest, peeks a character or tests for a
 * delimiter at an int, peeks the next token, reports position and end, and lets callers save and
 * restore state through IStringOps or rewind.
 */
#pragma warning disable CS0660, CS0661, CS8631, CS8633, CS8765, CS9182, CS0282, CS0067, CS8981, CS0108, CS0109, CS8597, CS0114
internal interface ITextCursor : IStreamObject {
    bool IsAtEnd();
    void SetTrimmed(bool p0);
    string ReadLine();
    string ReadToken();
    string ReadRest();
    char PeekChar(int p0);
    bool IsDelimiterAt(int p0);
    IStringOps GetState();
    void SetState(IStringOps p0);
    int GetPosition();
    IDocumentIndex GetSource();
    void Rewind();
    string GetText();
    void SetText(string p0);
    string PeekToken();
    string ToString();
}
