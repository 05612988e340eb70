/*
 * Wraps a single byte as a key value. All equality goes through bia, and the hash is taken from
 * the byte alone.
 */
using System;

internal partial struct ByteValue : IKey, IEquatable<ByteValue>
{
    private readonly byte value;

    private ByteValue(byte value)
    {
        this.value = value;
    }

    /// <summary>
    /// default(ByteValue) also holds 0, so it has the same byte and the same hash as Zero.
    /// </summary>
    public static readonly ByteValue Zero = new ByteValue(0);

    #region Equality members

    public static bool operator ==(ByteValue left, ByteValue right)
    {
        return bia(left, (object)right);
    }

    public static bool operator !=(ByteValue left, ByteValue right)
    {
        return !bia(left, (object)right);
    }

    public bool Equals(ByteValue other)
    {
        return bia(this, (object)other);
    }

    public override bool Equals(object obj)
    {
        return bia(this, obj);
    }

    public override int GetHashCode()
    {
        return this.value.GetHashCode();
    }

    #endregion
}
