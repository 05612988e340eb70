/// <summary>
/// Represents a result with a key, a value and an optional context.
/// </summary>
/// <typeparam name="T0">The type of the key.</typeparam>
/// <typeparam name="T1">The type of the value.</typeparam>
internal class TaggedValue2<T0, T1> where T0 : struct
{
    /// <summary>
    /// The key type is constrained to a value type, so the key always holds a value and is never
    /// null.
    /// </summary>
    private T0 _key;
    private T1 _value;
    private object _context;

    /// <summary>
    /// Initializes a new instance of the <see cref="TaggedValue2{T0, T1}"/> class.
    /// </summary>
    protected TaggedValue2(T0 id, T1 handlerType)
    {
        SetKey(id);
        SetValue(handlerType);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TaggedValue2{T0, T1}"/> class.
    /// </summary>
    protected TaggedValue2(T0 id, T1 handlerType, object value)
    {
        // Only this constructor rejects a null value, and it does so before any field is set; the
        // two-argument constructor accepts null.
        ArgumentGuard.ThrowIfNull(handlerType, StringTable.GetTagName(-510299200));
        SetKey(id);
        SetValue(handlerType);
        SetContext(value);
    }

    /// <summary>
    /// Gets the first result value.
    /// </summary>
    public T0 GetKey()
    {
        return this._key;
    }

    /// <summary>
    /// Sets the first result value.
    /// </summary>
    public void SetKey(T0 value)
    {
        this._key = value;
    }

    /// <summary>
    /// Gets the second result value.
    /// </summary>
    public T1 GetValue()
    {
        return this._value;
    }

    /// <summary>
    /// Sets the second result value.
    /// </summary>
    public void SetValue(T1 value)
    {
        this._value = value;
    }

    /// <summary>
    /// Gets the attached context.
    /// </summary>
    public object GetContext()
    {
        return this._context;
    }

    /// <summary>
    /// Sets the attached context.
    /// </summary>
    public void SetContext(object value)
    {
        this._context = value;
    }

    /// <summary>
    /// Represents a result as string.
    /// </summary>
    /// <returns>A string that represents a result.</returns>
    public override string ToString()
    {
        // Only the key and the value are passed as format arguments 0 and 1, so the context never
        // appears in the string.
        string format = StringTable.GetTagName(-510299181);
        return string.Format(format, this.GetKey(), this.GetValue());
    }
}
