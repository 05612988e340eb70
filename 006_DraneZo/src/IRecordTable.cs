/*
 * Table contract loaded from a Stream, optionally closing it, and queried by character, index and
 * name; entries map integer keys to renderers, names and properties.
 */
using System.Collections.Generic;
using System.Collections;
using System.IO;
internal interface IRecordTable {
    int IndexOfChar(char c);
    void Load(Stream src, bool closeStream);
    void Load(Stream src, bool isPatternType1, bool closeStrem);
    IDictionary<int, IPathRenderer> GetTable();
    IEnumerable<KeyValuePair<int, string>> GetNames();
    bool IsEmpty();
    IEnumerable<KeyValuePair<int, object>> GetProperties();
    int FindIndex(int value, string name);
}
