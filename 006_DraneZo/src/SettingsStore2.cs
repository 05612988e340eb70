/*
 * String key-value store whose dictionary is created on the first Set. The int and float overloads
 * store ToString() text, which uses the current culture, and setting a key again overwrites the
 * old value.
 */
using System.Collections.Generic;

internal sealed class SettingsStore2
{
    internal void Set(string a, string b)
    {
        if (this.values == null)
        {
            this.values = new Dictionary<string, string>();
        }
        // Checking HasKey first keeps Add from throwing on a duplicate key.
        if (this.HasKey(a))
        {
            this.values[a] = b;
            return;
        }
        this.values.Add(a, b);
    }

    internal void Set(string a, int b)
    {
        if (this.values == null)
        {
            this.values = new Dictionary<string, string>();
        }
        if (this.HasKey(a))
        {
            this.values[a] = b.ToString();
            return;
        }
        this.values.Add(a, b.ToString());
    }

    internal void Set(string a, float b)
    {
        if (this.values == null)
        {
            this.values = new Dictionary<string, string>();
        }
        if (this.HasKey(a))
        {
            this.values[a] = b.ToString();
            return;
        }
        this.values.Add(a, b.ToString());
    }

    internal bool HasKey(string a)
    {
        return this.values != null && this.values.ContainsKey(a);
    }

    /// <summary>
    /// Returns null both for missing keys and for keys set to a null string; HasKey tells the two
    /// apart.
    /// </summary>
    internal string Get(string a)
    {
        if (this.values != null && this.values.ContainsKey(a))
        {
            return this.values[a];
        }
        return null;
    }

    private Dictionary<string, string> values;
}
