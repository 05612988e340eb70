/// <summary>
/// Describes a two-byte value: GetByteCount always returns 2, the odd-named override always returns
/// true, and GetDisplayName returns a fixed decoded string.
/// </summary>
internal sealed class PrimitiveDescriptor : DescriptorBase2
{
    // Methods
    public override bool __ncb5c85adba2208639af30556()
    {
        return true;
    }

    public override ushort GetByteCount()
    {
        return 2;
    }

    public override string GetDisplayName()
    {
        return StringDecoder2.GetString(1580487530);
    }
}
