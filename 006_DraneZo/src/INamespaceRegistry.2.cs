/*
 * Registers namespace entries that map a prefix to a URI, returns each new entry, and lists all
 * entries.
 */
using System.Collections.Generic;

internal interface INamespaceRegistry
    {
        NamespaceEntry Register(string prefix, string uri);

        IList<NamespaceEntry> GetAll();
    }
