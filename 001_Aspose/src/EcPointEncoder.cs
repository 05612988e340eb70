/// <summary>
/// Encodes an elliptic-curve point as two fixed-width halves. Each affine coordinate is written
/// unsigned into size bytes, that half is byte-reversed, and the combined buffer becomes a
/// BigIntegerValue. knownCurves holds five curve identifiers.
/// </summary>
internal static class EcPointEncoder
{
    private static readonly System.Collections.Generic.HashSet<ObjectIdentifier> knownCurves = new System.Collections.Generic.HashSet<ObjectIdentifier>
    {
        PropertyKeys.ChildKey24,
        PropertyKeys.ChildKey25,
        PropertyKeys.ChildKey26,
        PropertyKeys.ChildKey27,
        PropertyKeys.ChildKey28
    };

    private static BodyBlock EncodePoint(int size, IPoint point)
    {
        // For size 32 the buffer is 64 bytes: x fills bytes 0 to 31 and y fills bytes 32 to 63.
        byte[] buffer = new byte[size * 2];
        EcPointEncoder.WriteReversed(point.GetAffineX().ToBigInteger(), buffer, 0, size);
        EcPointEncoder.WriteReversed(point.GetAffineY().ToBigInteger(), buffer, size, size);
        return BigIntegerValue.FromBytes(buffer);
    }

    private static void WriteReversed(Org.BouncyCastle.Math.BigInteger value, byte[] buffer, int offset, int length)
    {
        BigIntegerGenerator.WriteUnsigned(value, buffer, offset, length);
        System.Array.Reverse(buffer, offset, length);
    }
}
