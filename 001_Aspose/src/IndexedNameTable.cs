/*
 * Maps each name to offset plus its position and back again, so the names take consecutive numbers
 * from offset up to LastIndex. Names must be unique and not null, because Hashtable.Add throws on
 * a duplicate or null key during construction.
 */
using System.Collections;

internal sealed class IndexedNameTable
{
    private int offset;
    internal string[] names;
    private Hashtable indexes;

    public IndexedNameTable(string[] names) : this(0, names)
    {
    }

    public IndexedNameTable(int offset, string[] names)
    {
        this.offset = offset;
        this.names = names;
        indexes = new Hashtable(names.Length);
        for (int i = 0; i < names.Length; i++)
        {
            indexes.Add(names[i], i + offset);
        }
    }

    /// <summary>
    /// For an unknown name the Hashtable returns null, and unboxing that null to int throws
    /// NullReferenceException.
    /// </summary>
    public int this[string name]
    {
        get
        {
            return (int)indexes[name];
        }
    }

    /// <summary>
    /// With offset 10 and three names, GetName(11) returns names[1] and LastIndex is 12. An empty
    /// table gives LastIndex = offset - 1.
    /// </summary>
    public string GetName(int index)
    {
        return names[index - offset];
    }

    public int FirstIndex()
    {
        return offset;
    }

    public int LastIndex()
    {
        return offset + names.Length - 1;
    }

    public bool Contains(string name)
    {
        return indexes.Contains(name);
    }
}
