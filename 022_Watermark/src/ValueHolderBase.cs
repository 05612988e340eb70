/*
 * Abstract value holder with get, set, merge and clone operations. Each subclass fixes a kind
 * number at construction; BoxedValue, for example, passes 25.
 */
using System;

internal abstract class ValueHolderBase
{
    private readonly int kind;
    private Type valueType;

    public abstract object GetValue();

    public abstract void SetValue(object value);

    public abstract ValueHolderBase Merge(ValueHolderBase other);

    public abstract ValueHolderBase Clone();

    protected ValueHolderBase(int kind)
    {
        this.kind = kind;
    }
}
