/*
 * Abstract serializable base that stores an IRenderContext3 next to its PropertySpec state and can
 * wrap arbitrary values as ScriptValue operands.
 */
using System;
using System.Text;

#pragma warning disable CS1591

[Serializable]
internal abstract class DescriptorBase : PropertySpec
{
    private IRenderContext3 source;


    public abstract void Bind(IRenderContext3 context);

    public DescriptorBase(IRenderContext3 a) : base(a)
    {
        SetSource(a);
    }

    /// <summary>
    /// The base is built from the ScriptValue, but the context is still kept as the source.
    /// </summary>
    protected DescriptorBase(IRenderContext3 a, ScriptValue b) : base(b)
    {
        SetSource(a);
    }

    public IRenderContext3 GetSource()
    {
        return source;
    }

    public void SetSource(IRenderContext3 a)
    {
        source = a;
    }

    /// <summary>
    /// Boxes the value to object and pairs it with this descriptor's value node in a new
    /// ScriptValue.
    /// </summary>
    public Operand CreateWrapper<T>(T a)
    {
        object value = a;
        ScriptValue wrapper = new ScriptValue(value, GetValueNode());
        return wrapper;
    }

    public override string GetSuffix()
    {
        return StringDecoder2.GetString(1580888111);
    }
}
