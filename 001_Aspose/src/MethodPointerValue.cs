/*
 * Variant with type code 21 that holds a MethodBase and can return its native function pointer.
 */
using System;
using System.Reflection;

internal sealed class MethodPointerValue : VariantBase
{
    private MethodBase method;

    public MethodPointerValue()
        : base(21)
    {
    }

    public MethodBase GetMethod()
    {
        return method;
    }

    public void SetMethod(MethodBase k0)
    {
        method = k0;
    }

    /// <summary>
    /// Throws NullReferenceException if no method has been set.
    /// </summary>
    public IntPtr GetFunctionPointer()
    {
        return GetMethod().MethodHandle.GetFunctionPointer();
    }

    public override object Value3()
    {
        return GetMethod();
    }

    public override void Value2(object obj)
    {
        SetMethod((MethodBase) obj);
    }

    public override VariantBase AssignFrom(VariantBase other)
    {
        // The agxa value is copied before the type check, so a mismatched source still changes
        // this instance before ArgumentOutOfRangeException is thrown.
        this.agxb(other.agxa());
        if (other.agwz() == 21)
        {
            SetMethod(((MethodPointerValue) other).GetMethod());
            return this;
        }

        throw new ArgumentOutOfRangeException();
    }

    public override VariantBase Clone()
    {
        MethodPointerValue copy = new MethodPointerValue();
        // The clone refers to the same MethodBase object.
        copy.SetMethod(method);
        copy.agxb(this.agxa());
        return copy;
    }
}
