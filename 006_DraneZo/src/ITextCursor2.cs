/// <summary>
/// A text cursor with a line and column position, stepping forward and back, insertion, appending
/// of strings or characters, and clearing.
/// </summary>
internal interface ITextCursor2
{
    int GetLine();
    int GetColumn();
    void MoveNext();
    void MovePrevious();
    void Insert(string text);
    void Append(string text);
    void Append(char character);
    void Clear();
}
