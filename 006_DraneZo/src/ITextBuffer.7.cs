/// <summary>
/// Text buffer with a cursor, Clear, Append, span and char reads, a ref Fill, and run lookups by
/// index or TextRun, several of them qualified by a flag.
/// </summary>
internal interface ITextBuffer : ITextSanitizer
{
    zyd GetCursor();

    void Clear();

    string ReadSpan(string text, bool first, bool second);

    void Append(TextRun run, bool flag);

    char GetChar(int index, bool flag);

    void Fill(int index, bool flag, ref rgo target);

    IStoreItem[] GetRuns(TextRun run);

    IStoreItem[] GetRuns(TextRun run, bool flag);

    IStoreItem GetRun(int index);

    IStoreItem GetRun(int index, bool flag);
}
