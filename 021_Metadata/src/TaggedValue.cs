/// <summary>
/// Holds a struct tag, a value and an optional extra object, all replaceable through public
/// setters. Only the three-argument constructor rejects a null value through ArgumentGuard.
/// ToString fills a string-table format with the tag and value.
/// </summary>
internal class TaggedValue<T0, T1>
    where T0 : struct
{
    private T0 tag;
    private T1 value;
    private object extra;

    protected TaggedValue(T0 tag, T1 value)
    {
        this.SetTag(tag);
        this.SetValue(value);
    }

    protected TaggedValue(T0 tag, T1 value, object extra)
    {
        ArgumentGuard.ThrowIfNull(value, StringTable.GetTagName(-510299200));
        this.SetTag(tag);
        this.SetValue(value);
        this.SetExtra(extra);
    }

    public T0 GetTag()
    {
        return this.tag;
    }

    public void SetTag(T0 tag) => this.tag = tag;

    public T1 GetValue()
    {
        return this.value;
    }

    public void SetValue(T1 value) => this.value = value;

    public object GetExtra()
    {
        return this.extra;
    }

    public void SetExtra(object extra) => this.extra = extra;

    public override string ToString()
    {
        return string.Format(StringTable.GetTagName(-510299181), this.GetTag(), this.GetValue());
    }
}
