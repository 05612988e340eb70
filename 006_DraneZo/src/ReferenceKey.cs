internal sealed class ReferenceKey : ArrayBase<uint>
{
    public override ResultKind2 Kind
    {
        get { return ResultKind2.iccBasedToDeviceRgb; }
    }

    /// <summary>
    /// Returns this same instance, so a "copy" shares all state with the original.
    /// </summary>
    public override ReferenceKey Copy()
    {
        return this;
    }

    /// <summary>
    /// Null gives false and the same reference gives true; otherwise the result rests on
    /// GetValues().Equals.
    /// </summary>
    public bool IsSameAs(ReferenceKey other)
    {
        if (other == null)
            return false;

        if ((object)this == (object)other)
            return true;

        return GetValues().Equals(other.GetValues());
    }

    public override bool Equals(object obj)
    {
        return this.IsSameAs(obj as ReferenceKey);
    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }
}
