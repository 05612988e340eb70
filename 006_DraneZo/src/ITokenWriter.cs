/// <summary>
/// Graphics-state writer exposing a cursor, a depth and an IDocumentState at each index. It has
/// Begin and End, Open and Close, indentation, newlines and flushing, and writes character runs
/// with two int arrays and a flag.
/// </summary>
internal interface ITokenWriter : IPdfGraphicsState
{
    IDocumentState GetCursor();
    int GetDepth();
    IDocumentState GetNodeAt(int p0);
    void Begin();
    void End();
    void Open();
    void Close();
    void Indent(int p0);
    void Flush();
    void Write(int p0, adx p1);
    void Newline();
    void WriteRuns(char[] p0, int[] p1, int[] p2, bool p3);
}
