/*
 * Character cursor over text that peeks, reads and looks back one character, searches by one key
 * or a set of keys, reads quoted or escaped characters, and reports position, offset, line and
 * marks.
 */
using System.Collections.Generic;

internal interface IStringReader
{
    int Length();
    char PeekChar();
    char ReadChar();
    char LastChar();
    int Find(IStringKey key);
    int Find(Dictionary<IStringKey, object> keys);
    int Position();
    int IndexOf(IStringKey key);
    int IndexOf(Dictionary<IStringKey, object> keys);
    char ReadQuote();
    char ReadEscape();
    int Offset();
    int Line();
    void Skip(string text);
    Dictionary<string, object> ReadAll();
    IDictionary<IStringKey, object> Mapping();
    char CharAt(int index);
    int Mark();
}
