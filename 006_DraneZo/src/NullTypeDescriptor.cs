/// <summary>
/// A config node type whose name comes from a string-table lookup. CloneTyped returns a new empty
/// instance.
/// </summary>
internal sealed class NullTypeDescriptor : ConfigNode2
{
    internal override ConfigNode2 CloneTyped()
    {
        return new NullTypeDescriptor();
    }

    internal static string TypeName()
    {
        return StringTable5.Lookup(-844748951);
    }

    internal override string GetName()
    {
        return TypeName();
    }
}
