/*
 * Wraps a curve, plus an optional key buffer, as writable content. Open() emits a DER sequence of
 * the curve's A and B coefficients, with the key as a third element when one is present. The
 * constructor rejects a null curve. It records a field identifier chosen by whether the curve's
 * field is prime or binary, and throws for any other field kind.
 */
using System;

internal sealed class ChunkedContentSource : WritableContent
{
    private readonly Curve curve;
    private readonly ByteBuffer4 key;
    private readonly ObjectIdentifier fieldIdentifier;

    public ChunkedContentSource(Curve curve)
        : this(curve, (ByteBuffer4)null)
    {
    }

    public ChunkedContentSource(Curve curve, byte[] keyBytes)
        : this(curve, ByteBuffer4.FromBytes(keyBytes))
    {
    }

    public ChunkedContentSource(Curve curve, ByteBuffer4 key)
    {
        // A null curve fails here, before the field is inspected.
        this.curve = curve ?? throw new ArgumentNullException(StringTable.GetString(-301783591));
        this.key = key;
        IFieldElement field = curve.GetField();
        // The prime test runs first, so a field that passes it never reaches the binary test.
        if (PointMath.IsPrimeField(field))
        {
            fieldIdentifier = AttributeKeyProvider.PrimeFieldId;
            return;
        }
        if (PointMath.IsBinaryField(field))
        {
            fieldIdentifier = AttributeKeyProvider.BinaryFieldId;
            return;
        }
        // Any field that is neither prime nor binary is rejected, so a constructed instance always
        // has one of the two identifiers set.
        throw new ArgumentException(StringTable.GetString(-301783594));
    }

    public Curve GetSource()
    {
        return curve;
    }

    public byte[] GetKeyBytes()
    {
        // Returns null when no key was supplied, as with the single-argument constructor.
        return key?.ToArray();
    }

    public ByteBuffer4 GetKey()
    {
        return key;
    }

    public override BinaryObject Open()
    {
        RangeSourceAdapter coefficientA = new RangeSourceAdapter(curve.GetA());
        RangeSourceAdapter coefficientB = new RangeSourceAdapter(curve.GetB());
        // The element count depends on the key: three elements with a key, otherwise only the two
        // coefficients.
        if (key != null)
        {
            return new DerSequence(new WritableContent[] { coefficientA, coefficientB, key });
        }
        return new DerSequence((WritableContent)coefficientA, (WritableContent)coefficientB);
    }
}
