/*
 * Holds two mutable lists, records and strings, handed out by reference so callers fill and read
 * them directly.
 */
using System.Collections.Generic;

internal sealed class ResourceCollections : LabeledObject
{
    private readonly List<Record> _paths = new List<Record>();
    private readonly List<string> _names = new List<string>();

    public ResourceCollections()
    {
    }

    public List<Record> GetPaths()
    {
        return _paths;
    }

    public List<string> GetNames()
    {
        return _names;
    }
}
