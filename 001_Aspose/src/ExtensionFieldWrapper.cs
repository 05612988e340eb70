/*
 * Wraps a base field element together with a set of counted indices. Bits is the base element's
 * bit count times the index count, and Scale is that count. Value and Scaled pass through to the
 * base element, and Exponent returns the indices.
 */
using Org.BouncyCastle.Math;

internal sealed class ExtensionFieldWrapper : ElementBase, IExtensionElement, IFieldElement
{
    protected readonly IFieldElement baseField;

    protected readonly ICountedIndices indices;

    internal ExtensionFieldWrapper(IFieldElement baseField, ICountedIndices indices)
    {
        this.baseField = baseField;
        this.indices = indices;
    }

    public BigInteger Value
    {
        get
        {
            return this.baseField.Value;
        }
    }

    public int Bits
    {
        get
        {
            return this.baseField.Bits * this.indices.Count;
        }
    }

    public IFieldElement Scaled
    {
        get
        {
            return this.baseField;
        }
    }

    public int Scale
    {
        get
        {
            return this.indices.Count;
        }
    }

    public ICountedIndices Exponent
    {
        get
        {
            return this.indices;
        }
    }

    public override bool Equals(object obj)
    {
        if ((object)this == obj)
        {
            return true;
        }
        ExtensionFieldWrapper other = obj as ExtensionFieldWrapper;
        return !(other == null) && this.baseField.Equals(other.baseField) && this.indices.Equals(other.indices);
    }

    public override int GetHashCode()
    {
        return this.baseField.GetHashCode() ^ BitOperations.RotateLeft(this.indices.GetHashCode(), 16);
    }
}
