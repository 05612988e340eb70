/// <summary>
/// Represents a value that holds an arbitrary object.
/// </summary>
internal sealed class ObjectHolder : ValueBase
{
    private object value;

    /// <summary>
    /// Gets the held object.
    /// </summary>
    public object GetValue()
    {
        return this.value;
    }

    /// <summary>
    /// Sets the held object.
    /// </summary>
    public void SetValue(object value)
    {
        this.value = value;
    }

    /// <summary>
    /// Gets or sets the stored value.
    /// </summary>
    public override object StoredValue
    {
        get
        {
            return GetValue();
        }
        set
        {
            SetValue(value);
        }
    }

    /// <summary>
    /// Copies the state of a specified value.
    /// </summary>
    public override ValueBase CopyFrom(ValueBase source)
    {
        // The flags are copied before the value.
        this.SetFlags(source.GetFlags());
        SetValue(source.StoredValue);
        return this;
    }

    /// <summary>
    /// Creates a copy of the value.
    /// </summary>
    public override ValueBase Clone()
    {
        ObjectHolder clone = new ObjectHolder();
        // The same reference is assigned, so the clone and this instance share the held object.
        clone.SetValue(this.value);
        clone.SetFlags(GetFlags());
        return clone;
    }
}
