/*
 * Character scanner over a settable source string: peek, read, unread and skip space, search kfk
 * tokens forward or backward, and report position, line, column, offset and depth.
 */
using System.Collections.Generic;

internal interface IScanner
{
    int GetPosition();
    char PeekChar();
    char ReadChar();
    char UnreadChar();
    int LastIndexOf(kfk token);
    int LastIndexOf(Dictionary<kfk, object> tokens);
    int GetLine();
    int IndexOf(kfk token);
    int IndexOfAll(Dictionary<kfk, object> tokens);
    char SkipSpace();
    char ReadSpace();
    int GetColumn();
    int GetOffset();
    void SetSource(string source);
    Dictionary<string, object> GetTable();
    IDictionary<kfk, object> GetDictionary();
    char PeekAt(int offset);
    int GetDepth();
}
