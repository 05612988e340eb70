/*
 * Holds a byte array alongside inherited criteria state. Both accessors pass the array through
 * ArrayCopier.acrp. Equality and hashing combine the array with the inherited checks qrr, qrz and
 * qrq and the hashes qsi, qsc and qrw.
 */
using System;
using System.Diagnostics;
using Aspose.Cells.Utility;

internal sealed class BinaryValueHolder : Criteria, IEquatable<BinaryValueHolder>
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private byte[] rawValue;

    public BinaryValueHolder()
    {
    }

    public byte[] GetRawValue()
    {
        return ArrayCopier.acrp(rawValue);
    }

    public void SetRawValue(byte[] value)
    {
        rawValue = ArrayCopier.acrp(value);
    }

    public bool Equals(BinaryValueHolder other)
    {
        // If other is this same object, the result is true at once; otherwise the arrays and all
        // three inherited checks must match.
        return other != null && ((object)other == (object)this || ArrayCopier.acro(rawValue, other.rawValue) && qrr(other) && this.qrz(other) && this.qrq(other));
    }

    public override bool Equals(object obj)
    {
        return Equals(obj as BinaryValueHolder);
    }

    public override int GetHashCode()
    {
        return ArrayCopier.acro(rawValue) ^ qsi() ^ LazyHelpers.HashOrZero(qsc()) ^ LazyHelpers.HashOrZero(qrw());
    }
}
