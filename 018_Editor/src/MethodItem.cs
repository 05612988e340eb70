using System;
using System.Reflection;

/// <summary>
/// Wrapped value holding a reflected method
/// </summary>
internal sealed class MethodItem : ValueWrapper
{
    /// <summary>
    /// The method
    /// </summary>
    private MethodBase handler;

    /// <summary>
    /// Constructor
    /// </summary>
    public MethodItem() : base(11)
    {
    }

    /// <summary>
    /// Gets the method
    /// </summary>
    /// <returns>The method</returns>
    public MethodBase Method()
    {
        return this.handler;
    }

    /// <summary>
    /// Sets the method
    /// </summary>
    /// <param name="value">The method</param>
    public void SetMethod(MethodBase value)
    {
        this.handler = value;
    }

    /// <summary>
    /// Gets the handle
    /// </summary>
    /// <returns>Returns the handle/pointer</returns>
    public IntPtr FunctionPointer()
    {
        // Throws if no method has been set. Method() is dereferenced directly.
        return Method().MethodHandle.GetFunctionPointer();
    }

    /// <summary>
    /// Get selected method
    /// </summary>
    public override object GetValue5()
    {
        return this.Method();
    }

    /// <summary>
    /// Set selected method
    /// </summary>
    public override void SetValue2(object value)
    {
        // A value that is not a MethodBase throws InvalidCastException. Null passes through.
        this.SetMethod((MethodBase)value);
    }

    /// <summary>
    /// Fills this instance from another instance
    /// </summary>
    /// <param name="other">The other instance</param>
    /// <returns>Returns this instance</returns>
    public override ValueWrapper Merge(ValueWrapper other)
    {
        // The value type is copied before the type-code check, so a rejected merge has already
        // changed it.
        this.SetValueType(other.GetValueType());

        // now check if conversion is possible
        if (other.GetTypeCode() == 11)
        {
            this.SetMethod(((MethodItem)other).Method());
        }
        else
        {
            throw new System.ArgumentOutOfRangeException();
        }

        return this;
    }

    /// <summary>
    /// Makes copy of this instance
    /// </summary>
    /// <returns>The copy</returns>
    public override ValueWrapper Clone()
    {
        MethodItem ins = new MethodItem();

        // The copy shares the same MethodBase reference.
        ins.SetMethod(this.handler);
        ins.SetValueType(GetValueType());

        return ins;
    }
}
