/// <summary>
/// Adds no behaviour of its own: each of its three constructors passes its arguments unchanged to
/// EcKeyBase.
/// </summary>
internal sealed class FieldElementWrapper : EcKeyBase
{
    internal FieldElementWrapper(BlockSource km)
        : base(km)
    {
    }

    public FieldElementWrapper(ObjectIdentifier ec, IPoint dout)
        : base(ec, dout)
    {
    }

    public FieldElementWrapper(ObjectIdentifier ec, Org.BouncyCastle.Math.BigInteger dout)
        : base(ec, dout)
    {
    }
}
