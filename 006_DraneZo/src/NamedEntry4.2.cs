/*
 * Holds a title and a parent option, and exposes them as two qualified-name table entries, title
 * first and parent second, while GetGlyphs always returns an empty array.
 */
using System.Collections.Generic;

internal sealed class NamedEntry4 : IBlockProvider
{
    private string title;
    private OptionFlag parent;

    internal string GetTitle()
    {
        return this.title;
    }

    internal void SetTitle(string value)
    {
        this.title = value;
    }

    internal OptionFlag GetParent()
    {
        return this.parent;
    }

    internal void SetParent(OptionFlag value)
    {
        this.parent = value;
    }

    public QualifiedName2[] GetTables()
    {
        var list = new List<QualifiedName2>();
        list.Add(new QualifiedName2(StringTable5.Lookup(-844749392), this.title));
        // The parent is cast to INamed2, which throws InvalidCastException if it is non-null and
        // does not implement that interface.
        list.Add(new QualifiedName2(StringTable5.Lookup(-844727346), (INamed2)this.parent));
        return list.ToArray();
    }

    public ChildNode[] GetGlyphs()
    {
        return new ChildNode[0];
    }
}
