/*
 * A string-keyed collection of wxq values, enumerable as key-value pairs. It offers Get, plus
 * TryGet for lookups that may miss.
 */
using System.Collections.Generic;

interface IStyleMap : IEnumerable<KeyValuePair<string, wxq>>, System.Collections.IEnumerable
{
    wxq Add(string p0, wxq p1);
    void Remove(string p0);
    wxq Get(string p0);
    bool TryGet(string p0, out wxq p1);
    int GetCount();
    IEnumerable<wxq> GetValues();
}
