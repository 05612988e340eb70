/// <summary>
/// Error record that holds a name, a line and a column on top of a cursor handed to the base class.
/// ToString joins looked-up text with Name and the cursor's current value, which it shows as a
/// character when the source is an IIndexedCollectionView and unchanged otherwise.
/// </summary>
internal sealed class NamedLocation : ErrorBase2
{
    public string Name;

    public int Line;

    public int Column;

    public NamedLocation(string name, int line, int column, IIndexCursor cursor)
    : base(cursor)
    {
        this.Name = name;
        this.Line = line;
        this.Column = column;
    }

    public override string ToString()
    {
        return (!(this.source is IIndexedCollectionView)) ? (StringTable5.Lookup(-844754646) + this.GetCurrent() + StringTable5.Lookup(-844754482) + this.Name + StringTable5.Lookup(-844754883)) : (StringTable5.Lookup(-844754687) + ((char)this.GetCurrent()).ToString() + StringTable5.Lookup(-844754652) + this.Name + StringTable5.Lookup(-844754883));
    }
}
