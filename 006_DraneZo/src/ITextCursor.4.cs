/// <summary>
/// A character cursor over text that reports position, line, column, offset and length, reads the
/// current, previous, next or peeked char, searches forward or backward for jvl tokens, and accepts
/// appended text.
/// </summary>
internal interface ITextCursor {
    int GetPosition();
    char PeekChar();
    char ReadChar();
    char CurrentChar();
    int IndexOf(jvl token);
    int IndexOfKey(System.Collections.Generic.Dictionary<jvl, object> tokens);
    int GetLength();
    int LastIndexOf(jvl token);
    int LastIndexOfKey(System.Collections.Generic.Dictionary<jvl, object> tokens);
    char PreviousChar();
    char NextChar();
    int GetLine();
    int GetColumn();
    void Append(string text);
    System.Collections.Generic.Dictionary<string, object> GetMap();
    System.Collections.Generic.IDictionary<jvl, object> GetDictionary();
    char CharAt(int index);
    int GetOffset();
}
