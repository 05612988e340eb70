/*
 * COM-visible, enumerable string list with indexed reads, a head item, add and remove, and a total
 * length as a long.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Binding(DomVersion.Level3)]
internal interface IStringList : IEnumerable<string>
{
    string GetHead();

    long GetTotalLength();

    string this[int index]
    {
        get;
    }

    void Add(string value);

    void Remove(string value);
}
