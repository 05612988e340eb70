/// <summary>
/// Token stream with a cursor that gives the current token and position, peeks by offset, advances,
/// steps back, rewinds and skips whitespace. It also tokenizes char arrays, writes and closes.
/// </summary>
interface ITokenStream : IGraphicsState
{
    IDocumentState Current();
    int Position();
    IDocumentState Peek(int p0);
    void Advance();
    void StepBack();
    void SkipWhitespace();
    void Flush2();
    void SetLineCap(int p0);
    void Rewind();
    void Write(int p0, wt p1);
    void Close();
    void Tokenize(char[] p0, int[] p1, int[] p2, bool p3);
}
