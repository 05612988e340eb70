/*
 * Scans text, reading characters, with peek, look-ahead and case conversion, and integers. It
 * finds ofh keys singly or from a dictionary, reports its position, and accepts appended text.
 */
using System.Collections.Generic;

internal interface ICharScanner
{
    int ReadInt();
    char ReadChar();
    char PeekChar();
    char ReadCharAhead();
    int Find(ofh key);
    int Find(Dictionary<ofh, object> keys);
    int ReadCount();
    int IndexOf(ofh key);
    int IndexOf(Dictionary<ofh, object> keys);
    char ReadCharLower();
    char ReadCharUpper();
    int ReadOffset();
    int ReadLength();
    void Append(string text);
    Dictionary<string, object> GetEntries();
    IDictionary<ofh, object> GetMapping();
    char GetCharAt(int index);
    int GetPosition();
}
