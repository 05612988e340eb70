/*
 * A binding expression of the Callback kind that holds a delegate and the value type given at
 * construction, and hands itself to a NodeVisitor4.
 */
using System;

internal sealed class DelegateBinding : Expression2
{
    private Type valueType;

    private Delegate callback;

    public DelegateBinding(Delegate callback, Type valueType)
    {
        this.valueType = valueType;
        SetDelegate(callback);
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override BindingKind GetKind()
    {
        return BindingKind.Callback;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override Type GetValueType()
    {
        return valueType;
    }

    internal Delegate GetDelegate()
    {
        return callback;
    }

    private void SetDelegate(Delegate value)
    {
        callback = value;
    }

    /// <summary>
    /// Because this is typed as DelegateBinding, the call picks the visitor's overload for that
    /// type.
    /// </summary>
    protected internal override void Accept(NodeVisitor4 visitor)
    {
        visitor.Visit(this);
    }
}
