/// <summary>
/// Forwards every IExtendedWriter property (level, mode, enabled flag, offset, limit and fallback
/// mode) to the object returned by GetTarget, casting that object to IExtendedWriter on each call.
/// It stores none of these values itself, so every read and write acts on whatever target GetTarget
/// returns at that moment.
/// </summary>
internal sealed class ProxyWrapper : StreamBase2, IExtendedWriter, BlockBox, IContentWriter, IPropertySet, System.IDisposable
{
    /// <inheritdoc />
    [System.Runtime.CompilerServices.SpecialName]
    public int GetLevel()
    {
        // The cast happens per call: a target that does not implement IExtendedWriter throws
        // InvalidCastException here, and a null target gives NullReferenceException.
        int result = ((IExtendedWriter)GetTarget()).GetLevel();
        return result;
    }

    /// <inheritdoc />
    [System.Runtime.CompilerServices.SpecialName]
    public void SetLevel(int value)
    {
        ((IExtendedWriter)GetTarget()).SetLevel(value);
    }

    /// <inheritdoc />
    [System.Runtime.CompilerServices.SpecialName]
    public CssValue GetMode()
    {
        // The mode value is returned exactly as the target gives it, with no conversion or
        // default.
        CssValue result = ((IExtendedWriter)GetTarget()).GetMode();
        return result;
    }

    /// <inheritdoc />
    [System.Runtime.CompilerServices.SpecialName]
    public void SetMode(CssValue value)
    {
        ((IExtendedWriter)GetTarget()).SetMode(value);
    }

    /// <inheritdoc />
    [System.Runtime.CompilerServices.SpecialName]
    public bool IsEnabled4()
    {
        bool result = ((IExtendedWriter)GetTarget()).IsEnabled4();
        return result;
    }

    /// <inheritdoc />
    [System.Runtime.CompilerServices.SpecialName]
    public void SetEnabled(bool value)
    {
        ((IExtendedWriter)GetTarget()).SetEnabled(value);
    }

    /// <inheritdoc />
    [System.Runtime.CompilerServices.SpecialName]
    public int GetOffset()
    {
        // Offset and limit pass through unchecked; any range rules belong to the target.
        int result = ((IExtendedWriter)GetTarget()).GetOffset();
        return result;
    }

    /// <inheritdoc />
    [System.Runtime.CompilerServices.SpecialName]
    public void SetOffset(int value)
    {
        ((IExtendedWriter)GetTarget()).SetOffset(value);
    }

    /// <inheritdoc />
    [System.Runtime.CompilerServices.SpecialName]
    public int GetLimit()
    {
        int result = ((IExtendedWriter)GetTarget()).GetLimit();
        return result;
    }

    /// <inheritdoc />
    [System.Runtime.CompilerServices.SpecialName]
    public void SetLimit(int value)
    {
        ((IExtendedWriter)GetTarget()).SetLimit(value);
    }

    /// <inheritdoc />
    [System.Runtime.CompilerServices.SpecialName]
    public CssValue GetFallbackMode()
    {
        // Fallback mode is a separate target property from the one GetMode reads.
        CssValue result = ((IExtendedWriter)GetTarget()).GetFallbackMode();
        return result;
    }

    /// <inheritdoc />
    [System.Runtime.CompilerServices.SpecialName]
    public void SetFallbackMode(CssValue value)
    {
        ((IExtendedWriter)GetTarget()).SetFallbackMode(value);
    }
}
