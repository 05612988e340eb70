internal partial struct CompositeKey
{
    private int id;
    private readonly byte tag;

    /// <summary>
    /// id is passed through brs instead of being assigned directly, while tag is readonly and set
    /// only here.
    /// </summary>
    public CompositeKey(int id, byte tag)
    {
        brs(id);
        this.tag = tag;
    }

    public override bool Equals(object obj)
    {
        // Null, or an object of any other type, compares unequal.
        if (obj is CompositeKey)
        {
            CompositeKey other = (CompositeKey)obj;
            return brs(other);
        }
        return false;
    }

    /// <summary>
    /// Both operators use the same brs comparison as Equals, so all three give the same result.
    /// </summary>
    public static bool operator ==(CompositeKey left, CompositeKey right)
    {
        return left.brs(right);
    }

    public static bool operator !=(CompositeKey left, CompositeKey right)
    {
        return !(left == right);
    }

    public override int GetHashCode()
    {
        // The hash and the text both come from brs(), so they must stay consistent with the
        // brs(other) equality test when keys are used in hashed collections.
        return brs().GetHashCode();
    }

    public override string ToString()
    {
        return brs().ToString();
    }
}
