/// <summary>
/// Holds a 16-bit flag word, an owner and an untyped payload, each with a getter and setter.
/// IsFlagSet tests only the top bit, 32768, so flags 0x8001 give true and 0x7FFF give false.
/// </summary>
internal sealed class CellRecord3
{
    private ushort flags;

    private ColorSpace owner;

    private object payload;

    internal CellRecord3(ushort recordFlags, ColorSpace recordOwner, object recordPayload)
    {
        flags = recordFlags;
        payload = recordPayload;
        owner = recordOwner;
    }

    internal bool IsFlagSet()
    {
        return (flags & 32768) != 0;
    }

    internal ushort GetFlags()
    {
        return flags;
    }

    internal void SetFlags(ushort value)
    {
        flags = value;
    }

    internal ColorSpace GetOwner()
    {
        return owner;
    }

    internal void SetOwner(ColorSpace value)
    {
        owner = value;
    }

    internal object GetPayload()
    {
        return payload;
    }

    internal void SetPayload(object value)
    {
        payload = value;
    }
}
