/*
 * Named entry holding a string-to-string attribute dictionary; the dictionary field stays null
 * until it is assigned.
 */
using System.Collections.Generic;

internal sealed class ResourceEntry2 {
    public string Name;
    public System.Collections.Generic.Dictionary<string, string> Attributes;
}
