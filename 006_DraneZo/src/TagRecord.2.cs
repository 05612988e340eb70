/// <summary>
/// Field record exposing a remap table and a 16-bit flag value, both read-only here, with a fixed
/// looked-up label.
/// </summary>
internal sealed class TagRecord : FieldBase
{
    private RemapTable owner;
    private ushort flags;

    internal RemapTable GetOwner()
    {
        return owner;
    }

    internal ushort GetFlags()
    {
        return flags;
    }

    internal override string GetLabel()
    {
        return StringTable5.Lookup(-844789084);
    }
}
