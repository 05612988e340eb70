/*
 * Adapts a script value to the NodeBase tree interface. Named lookup, existence and removal cast
 * the value to ArrayObject; count and index access cast it to ListValue. IsRoot and IsLeaf report
 * whether those casts fit, and every child comes back as a new wrapper.
 */
using System.Text;

internal class NodeWrapper : NodeBase
{
    private readonly ScriptValue2 value;

    public NodeWrapper(ScriptValue2 value)
    {
        this.value = value;
    }

    /// <summary>
    /// These ArrayObject casts throw for other value kinds, so callers test IsRoot first; the
    /// ListValue members likewise need IsLeaf.
    /// </summary>
    public override bool Exists(string name)
    {
        return ((ArrayObject)(object)value).Exists((ScriptValue2)name);
    }

    public override NodeBase GetChild(string name)
    {
        return new NodeWrapper(((ArrayObject)(object)value).Get((ScriptValue2)name).GetValue());
    }

    public override bool Remove(string name, bool strict)
    {
        if (strict)
            return ((ArrayObject)(object)value).RemoveStrict((ScriptValue2)name);
        return ((ArrayObject)(object)value).Remove((ScriptValue2)name);
    }

    public override bool IsRoot()
    {
        return value is ArrayObject;
    }

    public override bool IsLeaf()
    {
        return value is ListValue;
    }

    public override void SetCount(uint count)
    {
        ((ListValue)(object)value).SetLength(count);
    }

    public override uint GetCount()
    {
        return ((ListValue)(object)value).GetCount();
    }

    public override NodeBase this[uint index]
    {
        get { return new NodeWrapper(((ListValue)(object)value)[index]); }
    }

    public override object GetData()
    {
        return value.GetData();
    }

    public override string ToString()
    {
        // Only values whose runtime type is exactly ObjectSet, not a subclass, are joined: three
        // items give item, separator, item, separator, item, and an empty set returns an empty
        // string before the last-index arithmetic runs. A null item before the last adds only the
        // separator; a null last item adds nothing.
        if (value.GetType() == typeof(ObjectSet))
        {
            ObjectSet set = (ObjectSet)(object)value;
            if (set.GetCount() == 0)
                return string.Empty;
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < set.GetCount() - 1u; i++)
            {
                builder.Append(set[i]?.ToString() + StringDecoder2.GetString(1580709144));
            }
            builder.Append((object)set[set.GetCount() - 1u]);
            return builder.ToString();
        }
        return value.ToString();
    }
}
