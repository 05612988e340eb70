/*
 * Holds a name, a modification timestamp and a source string for one file, each readable and
 * replaceable through its own get and set methods.
 */
using System;

internal sealed class FileEntry
{
    private string _name;
    private DateTime _modifiedOn;
    private string _source;

    /// <summary>
    /// Each argument goes through its setter, so construction and later updates store values the
    /// same way.
    /// </summary>
    internal FileEntry(string name, DateTime modifiedOn, string source)
    {
        SetName(name);
        SetTimestamp(modifiedOn);
        SetSource(source);
    }

    internal string GetName()
    {
        return _name;
    }

    internal void SetName(string value)
    {
        _name = value;
    }

    internal DateTime GetTimestamp()
    {
        return _modifiedOn;
    }

    internal void SetTimestamp(DateTime value)
    {
        _modifiedOn = value;
    }

    internal string GetSource()
    {
        return _source;
    }

    internal void SetSource(string value)
    {
        _source = value;
    }
}
