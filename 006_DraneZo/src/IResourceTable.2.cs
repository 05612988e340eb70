/*
 * Resource table contract loaded from a stream, with a leaveOpen flag and an optional strict flag;
 * it maps characters to indexes and exposes int-keyed entries, names and objects.
 */
using System.Collections.Generic;
using System.IO;

internal interface IResourceTable
{
    int GetCharIndex(char character);
    void Load(Stream stream, bool leaveOpen);
    void LoadWithOptions(Stream stream, bool leaveOpen, bool strict);
    IDictionary<int, IStrokeApplier> GetEntries();
    IEnumerable<KeyValuePair<int, string>> GetNames();
    bool GetHasEntries();
    IEnumerable<KeyValuePair<int, object>> GetObjects();
    int AddName(int code, string name);
}
