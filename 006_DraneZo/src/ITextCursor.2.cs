/// <summary>
/// Stream buffer with movable start and end marks, indexed item reads and text extraction by start
/// and length.
/// </summary>
internal interface ITextCursor : IStreamBuffer
{
    int GetStart();
    void SetStart(int start);
    int GetEnd();
    void SetEnd(int end);
    int ItemAt(int index);
    string GetText(int start, int length);
}
