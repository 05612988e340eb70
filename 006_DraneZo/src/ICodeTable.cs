/*
 * Maps characters to integer codes and loads its data from a stream through two overloads. It
 * exposes codes paired with names, shape drawers and object values, and Register adds a code
 * together with a name.
 */
using System.Collections.Generic;

internal interface ICodeTable
{
    int GetCode(char value);

    void Load(System.IO.Stream stream, bool leaveOpen);

    void Load(System.IO.Stream stream, bool leaveOpen, bool strict);

    System.Collections.Generic.IDictionary<int, IShapeDrawer> GetMap();

    System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<int, string>> GetNames();

    bool HasEntries();

    System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<int, object>> GetValues();

    int Register(int code, string name);
}
