/// <summary>
/// Value of a struct type together with a flag telling whether it has been set.
/// </summary>
internal sealed class Optional<T> where T : struct
{
    private T nullableValue;

    private bool hasValue;

    public Optional()
    {
        this.hasValue = false;
    }

    public Optional(T value)
    {
        this.SetValue(value);
    }

    /// <summary>
    /// Returns default(T) when nothing was set; check HasValue to tell that apart from a stored
    /// default.
    /// </summary>
    public T GetValue()
    {
        return this.nullableValue;
    }

    public void SetValue(T value)
    {
        this.nullableValue = value;
        this.hasValue = true;
    }

    public bool HasValue()
    {
        return this.hasValue;
    }

    /// <summary>
    /// Converting a null Optional throws NullReferenceException.
    /// </summary>
    public static implicit operator T(Optional<T> v)
    {
        return v.GetValue();
    }

    public static implicit operator Optional<T>(T v)
    {
        return new Optional<T>(v);
    }

    public override string ToString()
    {
        return this.nullableValue.ToString();
    }
}
