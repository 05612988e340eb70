/*
 * Disposable, named cursor over text that reports line count, row, column, offset and index, moves
 * forward, and extracts substrings.
 */
using System;

internal interface ITextCursor : IDisposable, INamed
{
    public int GetLineCount();
    public int GetColumn();
    public int GetRow();
    public int GetOffset();
    void Advance();
    public int GetIndex();
    public int SetIndex(int index);
    public string GetSubstring(int start, int length);
}
