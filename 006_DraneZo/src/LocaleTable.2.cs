/*
 * Keeps a set of distinct names plus one name per locale id, filled by direct calls or from
 * resource items, and chooses which name to prefer. For each locale only the first name added is
 * kept, while the name set holds each name once. Comparing a table with a string is true when the
 * string is one of its names, and any other comparison is by reference.
 */
using System;
using System.Collections.Generic;

internal sealed class LocaleTable
{
    /// <summary>
    /// First name seen for each locale id; later names for the same id are ignored.
    /// </summary>
    private Dictionary<int, string> namesByLocale = new Dictionary<int, string>();

    /// <summary>
    /// Used as a set: every value stored is 0.
    /// </summary>
    private Dictionary<string, int> names = new Dictionary<string, int>();

    public LocaleTable()
    {
    }

    internal LocaleTable(string name)
    {
        this.AddName(name, 1033);
    }

    public bool IsEmpty()
    {
        return namesByLocale.Count == 0;
    }

    /// <summary>
    /// A null name throws; a name can be in the set while a different name holds its locale slot.
    /// </summary>
    public void AddName(string name, int localeId)
    {
        if (name == null)
            throw new StringLookupException(StringTable5.Lookup(-844791015));

        if (!names.ContainsKey(name))
            names.Add(name, 0);

        if (!namesByLocale.ContainsKey(localeId))
            namesByLocale.Add(localeId, name);
    }

    /// <summary>
    /// Same rules as AddName, except that a null name is skipped instead of throwing.
    /// </summary>
    internal void AddItem(NameTable5.ResourceItem item)
    {
        if (item.GetName() == null)
            return;

        if (!names.ContainsKey(item.GetName()))
            names.Add(item.GetName(), 0);

        if (!namesByLocale.ContainsKey((int)item.GetLanguageId()))
            namesByLocale.Add((int)item.GetLanguageId(), item.GetName());
    }

    public bool ContainsName(string name)
    {
        return names.ContainsKey(name);
    }

    public string[] GetNames()
    {
        string[] array = new string[names.Keys.Count];
        int num = 0;
        foreach (string key in names.Keys)
        {
            array[num++] = key;
        }

        return array;
    }

    /// <summary>
    /// Returns the name of the first locale, in dictionary enumeration order, that is 1033, 3081,
    /// 2057, 4105 or 5129. If none matches, it returns the first non-empty name seen, or an empty
    /// string for an empty table.
    /// </summary>
    public string GetPreferredEnglishName()
    {
        int num = 0;
        string text = string.Empty;
        foreach (int key in namesByLocale.Keys)
        {
            num = key;
            if (string.IsNullOrEmpty(text))
                text = namesByLocale[num];

            switch (num)
            {
                case 1033:
                case 3081:
                case 2057:
                case 4105:
                case 5129:
                    break;
                default:
                    continue;
            }

            return namesByLocale[num];
        }

        return text;
    }

    public int[] GetLocales()
    {
        int num = 0;
        List<int> list = new List<int>();
        foreach (int key in namesByLocale.Keys)
        {
            num = key;
            list.Add(num);
        }

        return list.ToArray();
    }

    /// <summary>
    /// An unknown locale gives an empty string instead of throwing.
    /// </summary>
    public string GetName(int localeId)
    {
        if (!namesByLocale.ContainsKey(localeId))
            return string.Empty;

        return namesByLocale[localeId];
    }

    public override int GetHashCode()
    {
        return names.GetHashCode();
    }

    /// <summary>
    /// A null table equals only a null string; otherwise the test goes through Equals, which checks
    /// name membership.
    /// </summary>
    public static bool operator ==(LocaleTable table, string value)
    {
        if ((object)table == null)
            return value == null;

        return table.Equals(value);
    }

    public static bool operator ==(string value, LocaleTable table)
    {
        if ((object)table == null)
            return value == null;

        return table.Equals(value);
    }

    public static bool operator !=(LocaleTable table, string value)
    {
        if ((object)table == null)
            return value != null;

        return !table.Equals(value);
    }

    public static bool operator !=(string value, LocaleTable table)
    {
        if ((object)table == null)
            return value != null;

        return !table.Equals(value);
    }

    /// <summary>
    /// A string argument counts as equal when it is any one of the stored names; other objects
    /// compare by reference.
    /// </summary>
    public override bool Equals(object obj)
    {
        string text = obj as string;
        if (text != null)
            return ContainsName(text);

        return (object)this == obj;
    }
}
