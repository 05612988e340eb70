/*
 * Wraps one key of a shared NameValueCollection. The entry keeps only the name, and reads and
 * writes go straight to the collection, so a change made through the entry or elsewhere is seen by
 * both. Static helpers write a list of entries as separator-delimited "name" or "name=value" text,
 * and find an entry by its name without regard to case.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Runtime.InteropServices;
using System.Text;

[ComVisible(true)]
[Scope(ElementKind.Entry)]
internal class NamedValueEntry
{
    private NameValueCollection values;

    private string name;

    internal NamedValueEntry(string name, NameValueCollection values)
    {
        this.values = values;
        this.SetName(name);
    }

    public string GetName() => this.name;

    private void SetName(string value)
    {
        this.name = value;
    }

    /// <summary>
    /// NameValueCollection.Get returns null for a missing key, and ToString then shows just the
    /// name.
    /// </summary>
    public string GetValue() => values.Get(GetName());

    public void SetValue(string value)
    {
        values.Set(GetName(), value);
    }

    /// <inheritdoc />
    public override string ToString() => string.IsNullOrEmpty(GetValue())
        ? GetName()
        : (GetName() + "=" + GetValue());

    internal static void AppendEntries(List<NamedValueEntry> entries, char separator, bool leadingSeparator, StringBuilder builder)
    {
        if (entries == null || entries.Count == 0)
        {
            return;
        }

        foreach (NamedValueEntry item in entries)
        {
            // When leadingSeparator is false, the separator is left out only while the builder is
            // empty, and any text already in it counts. For example, entries a and b=1 written
            // into an empty builder with ',' give "a, b=1".
            if (leadingSeparator || builder.Length > 0)
            {
                builder.Append(separator);
                builder.Append(' ');
            }

            builder.Append(item);
        }
    }

    internal static NamedValueEntry FindByName(List<NamedValueEntry> entries, string name)
    {
        if (entries == null || entries.Count == 0)
        {
            return null;
        }

        foreach (NamedValueEntry item in entries)
        {
            // Returns the first entry whose name matches, or null when none does.
            if (string.Equals(item.GetName(), name, StringComparison.OrdinalIgnoreCase))
            {
                return item;
            }
        }

        return null;
    }
}
