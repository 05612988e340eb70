/// <summary>
/// Reader that loads content from a stream, with a leaveOpen flag and optionally a strict flag.
/// Once content is loaded, it exposes styles, named strings and objects keyed by integer ids. It
/// also offers a character search and a lookup that resolves an id and a name to an int.
/// </summary>
internal interface IContentReader {
    int IndexOf(char value);
    void Load(System.IO.Stream stream, bool leaveOpen);
    void LoadWithOptions(System.IO.Stream stream, bool leaveOpen, bool strict);
    System.Collections.Generic.IDictionary<int, IStyleApplier> GetStyles();
    System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<int, string>> GetNamedStrings();
    bool IsLoaded();
    System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<int, object>> GetObjects();
    int Resolve(int id, string name);
}
