/// <summary>
/// Graphics state that builds lines of text: it begins and ends a layout, shapes characters using
/// clusters and advances in either direction, inserts runs, and reads, removes or resets lines.
/// </summary>
internal interface ILineBuilder : IGraphicsState
{
    IGraphicsState2 GetCurrentLine();

    int GetLineCount();

    IGraphicsState2 GetLine(int index);

    void BeginLayout();

    void EndLayout();

    void ClearSelection();

    void Flush2();

    void RemoveLine(int index);

    void Reset();

    void InsertRun(int index, TextRun run);

    void Commit();

    void Shape(char[] characters, int[] clusters, int[] advances, bool rightToLeft);
}
