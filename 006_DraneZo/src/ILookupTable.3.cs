/*
 * String-keyed table of xpv values with add, remove, get and find, scoped overloads of contains
 * and find, reference resolution and a grouped entry view.
 */
using System.Linq;
using System.Collections.Generic;

internal interface ILookupTable
{
    bip<string, System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>> GetEntries();
    void Add(string key, xpv value);
    bool Contains(string key, ssx scope);
    bool Contains(string key);
    xpv Find(string key, ssx scope);
    xpv Find(string key);
    xpv Get(string key);
    xpv Remove(string key);
    xpv Resolve(tld reference);
    ivt Lookup(string key);
}
