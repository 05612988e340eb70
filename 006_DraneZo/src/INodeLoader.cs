/*
 * Loads from a stream with a leaveOpen flag and an optional strict flag, then exposes loaded
 * strings, objects and a stroke lookup keyed by int; AddEntry returns an int.
 */
using System.Collections.Generic;
using System.IO;

interface INodeLoader {
    int GetCharIndex(char value);

    void Load(Stream stream, bool leaveOpen);

    void Load(Stream stream, bool leaveOpen, bool strict);

    IDictionary<int, IStrokeSetter> GetLookup();

    IEnumerable<KeyValuePair<int, string>> GetStrings();

    bool IsComplete();

    IEnumerable<KeyValuePair<int, object>> GetObjects();

    int AddEntry(int id, string value);
}
