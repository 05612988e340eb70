/// <summary>
/// Property node with a fixed table name, always important; ToString passes the name through
/// AppendIndex.
/// </summary>
internal sealed class TypeMarker : PropertyNode
{
    public override string Name()
    {
        return StringTable5.Lookup(-844203734);
    }

    public override bool IsImportant()
    {
        return true;
    }

    public override string ToString()
    {
        return AppendIndex(StringTable5.Lookup(-844203734));
    }
}
