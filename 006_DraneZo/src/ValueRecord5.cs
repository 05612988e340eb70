/// <summary>
/// Represents a string value used as a key.
/// </summary>
internal sealed class ValueRecord5 : DimensionBase
{
    private string m_tag;

    /// <summary>
    /// Create a new <see cref="ValueRecord5"/> object.
    /// </summary>
    /// <param name="tag">The string value of the key.</param>
    public ValueRecord5(string tag) : base(DimensionBase.UnitKind.Tag)
    {
        this.m_tag = tag;
    }

    internal string GetText() => m_tag;

    internal void SetText(string value) => m_tag = value;

    /// <inheritdoc />
    public override DimensionBase Clone() => new ValueRecord5(m_tag);

    /// <inheritdoc />
    public override int ComputeHash()
    {
        // A null tag makes this throw, so hashing needs a non-null tag.
        const int p = 391;
        return p + m_tag.GetHashCode();
    }

    /// <inheritdoc />
    public override bool Equals(DimensionBase other)
    {
        if (other is null)
        {
            return false;
        }
        if (ReferenceEquals(this, other))
        {
            return true;
        }
        // Equal units are taken to mean the other object is a ValueRecord5, so the cast below
        // relies on each unit kind belonging to one class.
        if (GetUnit() != other.GetUnit())
        {
            return false;
        }
        var castedOther = (ValueRecord5)other;
        // Ordinal string comparison; two null tags compare equal.
        return m_tag == castedOther.m_tag;
    }
}
