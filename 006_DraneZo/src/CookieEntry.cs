/*
 * Represents one named entry whose value is not held locally but read from and written to a shared
 * NameValueCollection under the entry's name. ToString renders "name=value", and the static
 * helpers join a list of entries into a StringBuilder or find one by name.
 */
using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;

[ComVisible(true)]
[InterfaceVersion(VersionKind.Version3)]
internal class CookieEntry
{
    /// <summary>
    /// Collection supplied by the caller; GetValue and SetValue go through it, so changes made to
    /// it elsewhere show up here.
    /// </summary>
    private NameValueCollection values;

    private string name;

    internal CookieEntry(string name, NameValueCollection parent)
    {
        this.values = parent;
        this.SetName(name);
    }

    public string GetName()
    {
        CookieEntry entry = this;
        return entry.name;
    }

    private void SetName(string value)
    {
        this.name = value;
    }

    public string GetValue()
    {
        CookieEntry entry = this;
        return entry.values.Get(entry.GetName());
    }

    public void SetValue(string value)
    {
        CookieEntry entry = this;
        entry.values.Set(entry.GetName(), value);
    }

    public override string ToString()
    {
        // A null or empty value yields the bare name, so "id" rather than "id=".
        if (!String.IsNullOrEmpty(this.GetValue()))
        {
            return GetName() + "=" + GetValue();
        }
        return GetName();
    }

    internal static void AppendAll(List<CookieEntry> entries, char separator, bool alwaysSeparate, StringBuilder builder)
    {
        CookieEntry current = null;
        if (entries == null || entries.Count == 0)
        {
            return;
        }
        foreach (CookieEntry entry in entries)
        {
            current = entry;
            // The separator and a space go before an entry when alwaysSeparate is set or the
            // builder already holds text, so entries a and b with ';' give "a; b" in an empty
            // builder, or "; a; b" with alwaysSeparate.
            if (alwaysSeparate || builder.Length > 0)
            {
                builder.Append(separator);
                builder.Append(' ');
            }
            builder.Append(current);
        }
    }

    internal static CookieEntry FindByName(List<CookieEntry> entries, string name)
    {
        if (entries == null || entries.Count == 0)
        {
            return null;
        }
        foreach (CookieEntry entry in entries)
        {
            // Returns the first entry whose name matches under ordinal ignore-case rules, so "ID"
            // finds "id".
            if (String.Equals(entry.GetName(), name, StringComparison.OrdinalIgnoreCase))
            {
                return entry;
            }
        }
        return null;
    }
}
