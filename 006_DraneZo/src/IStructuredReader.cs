/*
 * Character-level reader for structured text. It peeks, reads and skips characters, and parses
 * keys, values, dictionaries, escapes, hex characters, integers and fractions. It also reports the
 * line number, position and depth.
 */
using System.Collections.Generic;

internal interface IStructuredReader
{
    int GetLineNumber();
    char PeekChar();
    char ReadChar();
    char SkipChar();
    int ReadValue(qhs target);
    int ReadValue(Dictionary<qhs, object> target);
    int GetPosition();
    int ReadKey(qhs target);
    int ReadDictionary(Dictionary<qhs, object> target);
    char ReadEscape();
    char ReadHexChar();
    int ReadInteger();
    int ReadFraction();
    void Expect(string text);
    Dictionary<string, object> ReadStringDictionary();
    IDictionary<qhs, object> ReadDictionaryInterface();
    char CharAt(int offset);
    int GetDepth();
}
