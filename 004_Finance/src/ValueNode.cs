/// <summary>
/// Holds any object, and its base is built with 7. The Value property reads and writes through
/// ReadValue and WriteValue. CopyFrom and Clone carry both the mzk state and the value.
/// </summary>
internal sealed class ValueNode : ValueBase
{
    private object value;

    public ValueNode() : base(7)
    {
    }

    public object ReadValue()
    {
        return this.value;
    }

    public void WriteValue(object value)
    {
        this.value = value;
    }

    public override object Value
    {
        get
        {
            return this.ReadValue();
        }
        set
        {
            this.WriteValue(value);
        }
    }

    /// <summary>
    /// Copies the mzk state through byl, then the source's Value, and returns this instance.
    /// </summary>
    public override ValueBase CopyFrom(ValueBase source)
    {
        this.byl(source.mzk());
        this.WriteValue(source.Value);
        return this;
    }

    /// <summary>
    /// The clone receives the same object reference, not a copy of the object it points to.
    /// </summary>
    public override ValueBase Clone()
    {
        ValueNode clone = new ValueNode();
        clone.WriteValue(this.value);
        clone.byl(this.mzk());
        return clone;
    }
}
