/*
 * Holds an integer index paired with a ByteBuffer as a fixed value record, exposing both as its
 * parts, comparing and hashing by those two fields, and printing them in call form under its type
 * name.
 */
#pragma warning disable 1591, 109, 114, 169, 219, 649, 693, 1574

internal sealed class IntegerEntry : TypeFactory2
{
    public readonly int Index;
    public readonly ByteBuffer Scope;

    public IntegerEntry(int index, ByteBuffer scope) : base(0)
    {
        this.Index = index;
        this.Scope = scope;
    }

    /// <summary>
    /// Parts keep the order Index then Scope, the same order used for hashing and formatting.
    /// </summary>
    public override DynamicArray<object> BuildParts()
    {
        return new DynamicArray<object>(new object[] { this.Index, this.Scope });
    }

    public override string GetTypeName()
    {
        return StringDecoder2.GetString(1579334582);
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        IntegerEntry other;

        if ((other = obj as IntegerEntry) == null)
        {
            return false;
        }

        // Two entries are equal only when both fields match through TypeHelper.
        if (!TypeHelper.AreEqual<object>(this.Index, other.Index))
            return false;
        if (!TypeHelper.AreEqual<object>(this.Scope, other.Scope))
            return false;

        return true;
    }

    public override int GetHashCode()
    {
        int seed = 0;
        return Signature2.ComputeHash(seed, new object[] { this.Index, this.Scope });
    }

    public override string ToString()
    {
        // Uses the same decoded name that GetTypeName returns.
        return Signature2.FormatCall(StringDecoder2.GetString(1579334582), new object[] { this.Index, this.Scope });
    }
}
