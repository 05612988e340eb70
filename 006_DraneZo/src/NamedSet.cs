/*
 * Pairs a name with an array of string pairs. Matches requires an equal ordinal name, equal array
 * lengths, and each of its own items to be found in the other array by Equals, so order is
 * ignored. The hash uses only the name, so matching sets hash alike.
 */
using System;

internal struct NamedSet
{
    private string name;

    private StringPair[] items;

    public NamedSet(string a, StringPair[] b): this()
    {
        SetName(a);
        SetItems(b);
    }

    public bool Matches(NamedSet a)
    {
        if (!string.Equals(GetName(), a.GetName(), StringComparison.Ordinal))
        {
            return false;
        }

        if (GetItems().Length != a.GetItems().Length)
        {
            return false;
        }

        if (GetItems().Length == 0 || (GetItems().Length == 1 && GetItems()[0].Equals((object)a.GetItems()[0])))
        {
            return true;
        }

        // Containment is checked one way only, so {x, x} matches {x, y} because both x entries are
        // found.
        StringPair[] array = GetItems();
        foreach (StringPair c in array)
        {
            if (Array.IndexOf<StringPair>(a.GetItems(), c) == -1)
            {
                return false;
            }
        }

        return true;
    }

    public override int GetHashCode()
    {
        // StringComparer.Ordinal throws ArgumentNullException when the name is null.
        StringComparer a = StringComparer.Ordinal;
        return a.GetHashCode(GetName());
    }

    internal string GetName()
    {
        return name;
    }

    private void SetName(string a)
    {
        name = a;
    }

    internal StringPair[] GetItems()
    {
        return items;
    }

    private void SetItems(StringPair[] a)
    {
        items = a;
    }

    public void Deconstruct(out string a, out StringPair[] b)
    {
        a = GetName();
        b = GetItems();
    }
}
