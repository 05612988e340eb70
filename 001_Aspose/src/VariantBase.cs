/*
 * Abstract base for typed values: each subclass passes a fixed type code and implements boxed get
 * and set, cloning and conversion from another variant.
 */
using System;

internal abstract partial class VariantBase
{
    private readonly int typeCode;

    private Type valueType;

    public abstract object Value3();
    public abstract void Value2(object value);
    public abstract VariantBase AssignFrom(VariantBase other);
    public abstract VariantBase Clone();

    protected VariantBase(int typeCode)
    {
        this.typeCode = typeCode;
    }
}
