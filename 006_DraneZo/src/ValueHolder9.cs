/// <summary>
/// Abstract holder of one value, fixed by the constructor through a private setter. Writer, catalog
/// and pages default to null until a subclass overrides them.
/// </summary>
internal abstract class ValueHolder9<T0> : IResourceProvider6
{
    private T0 value;

    public abstract ErrorCategory GetReader();

    protected ValueHolder9(T0 value)
    {
        SetValue(value);
    }

    public T0 GetValue()
    {
        return value;
    }

    private void SetValue(T0 newValue)
    {
        value = newValue;
    }

    public virtual ValueKey4 GetWriter()
    {
        return null;
    }

    public virtual ShortArrayKey GetCatalog()
    {
        return null;
    }

    public virtual TypedKey GetPages()
    {
        return null;
    }

    /// <summary>
    /// Text comes from ErrorTextFormatter given the whole holder.
    /// </summary>
    public override string ToString()
    {
        return new ErrorTextFormatter().FormatMessage(this);
    }

    /// <summary>
    /// Hashes only the value, so a null reference value throws NullReferenceException.
    /// </summary>
    public override int GetHashCode()
    {
        return GetValue().GetHashCode();
    }
}
