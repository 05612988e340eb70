/*
 * Script-inspectable list of strings with peek, a long count, an indexer, add, remove and
 * enumeration.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Flags2(DispatchKind.Inspectable)]
internal interface IStringList : IEnumerable<string>
{
    string Peek();
    long GetCount();

    string this[int index] { get; }

    void Add(string value);
    void Remove(string value);
}
