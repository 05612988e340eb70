/// <summary>
/// Gives each of its virtual lookup methods a default that ignores its arguments and throws
/// ShortCodeException(80). A subclass overrides only the overloads it supports, and a call to any
/// other overload fails at run time instead of returning a value. The overloads differ only in the
/// extra arguments that travel with the index.
/// </summary>
internal abstract class UnsupportedOperationBase : bem
{
    /// <summary>
    /// Protected and empty, so only subclasses can create an instance and no state is set up.
    /// </summary>
    protected UnsupportedOperationBase()
    {
    }

    /// <summary>
    /// Every overload throws with the same code, so the exception alone does not show which one was
    /// reached.
    /// </summary>
    public virtual cvk ResolveIndex(int index)
    {
        throw new ShortCodeException(80);
    }

    public virtual cvk ResolveIndexWithIh(int index, Header5 header)
    {
        throw new ShortCodeException(80);
    }

    public virtual cvk ResolveIndexWithKtw(int index, ObjectReference reference)
    {
        throw new ShortCodeException(80);
    }

    public virtual cvk LocateIndexWithIh(int index, Header5 header)
    {
        throw new ShortCodeException(80);
    }

    public virtual cvk LocateIndexWithKtw(int index, ObjectReference reference)
    {
        throw new ShortCodeException(80);
    }

    public virtual cvk LocateIndex(int index)
    {
        throw new ShortCodeException(80);
    }

    public virtual cvk FetchIndex(int index)
    {
        throw new ShortCodeException(80);
    }

    public virtual cvk ResolveIndexWithGqb(int index, IdBox id)
    {
        throw new ShortCodeException(80);
    }

    public virtual cvk LookupIndex(int index)
    {
        throw new ShortCodeException(80);
    }

    public virtual cvk LocateIndexWithGqb(int index, IdBox id)
    {
        throw new ShortCodeException(80);
    }

    public virtual cvk ResolveIndexWithKhuIh(int index, IByteBuffer buffer, Header5 header)
    {
        throw new ShortCodeException(80);
    }

    public virtual cvk ResolveIndexWithKgdKtwGqb(int index, IHashProvider hashProvider, ObjectReference reference, IdBox id)
    {
        throw new ShortCodeException(80);
    }

    public virtual cvk FindIndex(int index)
    {
        throw new ShortCodeException(80);
    }

    public virtual cvk ResolveIndexWithGlrJkd(int index, glr first, jkd second)
    {
        throw new ShortCodeException(80);
    }

    public virtual cvk ResolveIndexWithEqp(int index, KeyMaterial2 keyMaterial)
    {
        throw new ShortCodeException(80);
    }
}
