using System;

/// <summary>
/// Holds the text formatting state: emphasis flags, a font
/// reference and a color reference.
/// </summary>
internal class FormatState : IEquatable<FormatState>
{
    private bool bold;
    private bool italic;
    private bool strike;
    private bool underline;
    private FontReference fontRef;
    private ColorReference colorRef;

    internal bool GetBold()
    {
        return bold;
    }

    internal void SetBold(bool value)
    {
        bold = value;
    }

    internal bool GetItalic()
    {
        return italic;
    }

    internal void SetItalic(bool value)
    {
        italic = value;
    }

    internal bool GetStrike()
    {
        return strike;
    }

    internal void SetStrike(bool value)
    {
        strike = value;
    }

    internal bool GetUnderline()
    {
        return underline;
    }

    internal void SetUnderline(bool value)
    {
        underline = value;
    }

    internal FontReference GetFontRef()
    {
        return fontRef;
    }

    private void SetFontRef(FontReference value)
    {
        fontRef = value;
    }

    internal ColorReference GetColorRef()
    {
        return colorRef;
    }

    internal void SetColorRef(ColorReference value)
    {
        colorRef = value;
    }

    /// <summary>
    /// Builds a new, empty <see cref="FormatState"/>.
    /// </summary>
    /// <returns>A new instance of <see cref="FormatState"/>.</returns>
    public virtual FormatState CreateEmpty()
    {
        return new FormatState();
    }

    /// <summary>
    /// Creates a child context for the given emitter that is bound to this state.
    /// </summary>
    /// <param name="emitter">The emitter the context belongs to.</param>
    /// <returns>A new <see cref="ChildContext"/>.</returns>
    protected internal virtual ChildContext CreateChildContext(TokenEmitter emitter)
    {
        return new ChildContext(emitter, this);
    }

    /// <summary>
    /// Creates a new <see cref="FormatState"/> and returns it.
    /// </summary>
    /// <returns>A new instance.</returns>
    public static FormatState Create()
    {
        return new FormatState();
    }

    /// <summary>
    /// Builds a new <see cref="FormatState"/> from an already
    /// existing one by copying its values.
    /// </summary>
    /// <param name="cloneMe">The state to copy.</param>
    /// <returns>A copy of the provided state.</returns>
    public static FormatState Copy(FormatState cloneMe)
    {
        var result = Create();

        result.SetItalic(cloneMe.GetItalic());
        result.SetStrike(cloneMe.GetStrike());
        result.SetUnderline(cloneMe.GetUnderline());
        result.SetBold(cloneMe.GetBold());
        result.SetFontRef(cloneMe.GetFontRef());
        result.SetColorRef(cloneMe.GetColorRef());

        return result;
    }

    /// <summary>
    /// Builds a new <see cref="FormatState"/> and optionally allows the
    /// caller to initialize the new instance using a delegate.
    /// </summary>
    /// <param name="initializer">A delegate that initializes the new state.</param>
    /// <returns>A new, optionally initialized instance of <see cref="FormatState"/>.</returns>
    public static FormatState Create(Action<FormatState> initializer)
    {
        var value = new FormatState();
        if (initializer != null)
        {
            initializer(value);
        }

        return value;
    }

    /// <summary>
    /// Determines whether this instance and another
    /// <see cref="FormatState"/> have the same value.
    /// </summary>
    /// <param name="other">A <see cref="FormatState"/> to compare to.</param>
    /// <returns>True if the two objects have the same value, false otherwise.</returns>
    public bool Equals(FormatState other)
    {
        if (other == null)
        {
            return false;
        }

        if ((object)this == (object)other)
        {
            return true;
        }

        return GetBold() == other.GetBold()
            && GetItalic() == other.GetItalic()
            && GetStrike() == other.GetStrike()
            && GetUnderline() == other.GetUnderline()
            && GetFontRef() == other.GetFontRef()
            && GetColorRef() == other.GetColorRef();
    }

    /// <summary>
    /// Determines whether the specified <see cref="Object"/>
    /// is equal to the current <see cref="FormatState"/>.
    /// </summary>
    /// <param name="obj">The <see cref="Object"/> to compare with the current object.</param>
    /// <returns>True if the two objects have the same value, false otherwise.</returns>
    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        if ((object)this == obj)
        {
            return true;
        }

        if (obj.GetType() != GetType())
        {
            return false;
        }

        return Equals((FormatState)obj);
    }

    /// <summary>
    /// Serves as a hash function for a particular type, suitable for use
    /// in hashing algorithms and data structures like a hash table.
    /// </summary>
    /// <returns>A hash code for the current <see cref="FormatState"/>.</returns>
    public override int GetHashCode()
    {
        int hash = GetBold().GetHashCode() * 397;
        hash = (hash ^ GetItalic().GetHashCode()) * 397;
        hash = (hash ^ GetStrike().GetHashCode()) * 397;
        return ((hash ^ GetUnderline().GetHashCode()) * 397 ^ (int)GetFontRef()) * 397
            ^ (int)GetColorRef();
    }
}
