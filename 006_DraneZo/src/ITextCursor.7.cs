/// <summary>
/// A code writer with line access by index and cursor moves such as advance, rewind, reset, commit,
/// indent, insert, close and finish, plus character measuring with a right-to-left flag.
/// </summary>
interface ITextCursor : CodeWriter {
    IRenderContext3 GetCurrent();

    int GetLineCount();

    IRenderContext3 GetLine(int index);

    void Reset2();

    void Advance();

    void Rewind();

    void Commit();

    void SetIndent(int indent);

    void Close();

    void Insert(int index, TextData data);

    void Finish2();

    void Measure(char[] chars, int[] widths, int[] offsets, bool rightToLeft);
}
