/// <summary>
/// A tagged item that carries an extra object value beside the tag and Target inherited from
/// TaggedItem. ComputeIndex returns the tag, GetTag2 reads the value and SetTag replaces it.
/// </summary>
internal sealed class StateNode2 : TaggedItem
{
    private object value;

    public StateNode2(int errorCode, ICounterState valueType, object value)
        : base(errorCode, valueType)
    {
        this.value = value;
    }

    public int ComputeIndex()
    {
        return GetTag();
    }

    public object GetTag2()
    {
        return value;
    }

    public void SetTag(object value)
    {
        this.value = value;
    }

    public override string ToString()
    {
        // Text is built from StringDecoder2 pieces. With both value and Target set, it joins a
        // prefix, the value, a separator, the target name and a suffix. With only Target set, it
        // wraps the target name. With no Target, it returns a fixed string.
        if (value == null || Target == null)
        {
            if (Target != null)
            {
                return StringDecoder2.GetString(1580708260) + Target.GetName() + StringDecoder2.GetString(1580704161);
            }
            return StringDecoder2.GetString(1580707908);
        }
        string[] obj = new string[5]
        {
            StringDecoder2.GetString(1580708238),
            null,
            null,
            null,
            null
        };
        object obj2 = value;
        obj[1] = ((obj2 != null) ? obj2.ToString() : null);
        obj[2] = StringDecoder2.GetString(1580706712);
        obj[3] = Target.GetName();
        obj[4] = StringDecoder2.GetString(1580704161);
        return string.Concat(obj);
    }
}
