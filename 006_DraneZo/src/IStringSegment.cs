/// <summary>
/// A PDF string object split into prefix, body and suffix, with per-index character and escape
/// queries, a marked flag, an escaper format, display text and normalization.
/// </summary>
interface IStringSegment : IPdfObject {
    bool IsMarked();

    void SetMarked(bool marked);

    string GetPrefix();

    string GetSuffix();

    string GetBody();

    char GetCharAt(int index);

    bool IsEscaped(int index);

    ITextEscaper GetFormat();

    void SetFormat(ITextEscaper format);

    int GetLength();

    SegmentKind GetKind();

    void Normalize();

    string GetDisplayText();

    void SetDisplayText(string text);

    string ToString();
}
