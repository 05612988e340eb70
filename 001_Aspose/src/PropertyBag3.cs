/*
 * Keeps string key/value entries in a Hashtable, alongside an enabled flag that starts as true.
 */
#pragma warning disable CS1591

using System.Collections;

internal sealed class PropertyBag3
{
    private Hashtable entries;

    private bool enabled = true;

    internal PropertyBag3()
    {
        entries = new Hashtable();
    }

    /// <summary>
    /// Returns the live table, so changes made by callers show up here.
    /// </summary>
    internal Hashtable GetEntries()
    {
        return entries;
    }

    internal void AddEntry(string key, string value)
    {
        // Hashtable.Add throws ArgumentException on a duplicate key and ArgumentNullException on a
        // null key.
        entries.Add(key, value);
    }

    internal bool IsEnabled()
    {
        return enabled;
    }

    internal void SetEnabled(bool value)
    {
        enabled = value;
    }
}
