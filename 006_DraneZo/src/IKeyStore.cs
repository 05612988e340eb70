/*
 * Reports its enabled state, lists keys, and adds entry lists under a key.
 */
using System.Collections.Generic;

internal interface IKeyStore
{
    bool IsEnabled();
    string[] GetKeys();
    void AddEntries(string key, List<KeyEntry> entries);
}
