/*
 * Loads a stream and exposes its parsed content: integer-keyed entries, strings and objects, char
 * codes, an index search and an end-of-stream check.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;

internal interface ITextReader
{
    int GetCode(char p0);
    void Load(Stream p0, bool p1);
    void Load(Stream p0, bool p1, bool p2);
    IDictionary<int, aef> GetEntries();
    IEnumerable<KeyValuePair<int, string>> GetStrings();
    bool IsEndOfStream();
    IEnumerable<KeyValuePair<int, object>> GetObjects();
    int IndexOf(int p0, string p1);
}
