/*
 * Wraps an object and a System.TypeCode in a serializable, mutable node, and the setters do not
 * check that the code matches the value. GetObjectData hands the node to the visitor. ToString
 * returns the value's own text and throws NullReferenceException when the value is null.
 */
using System;

[Serializable]
internal sealed class TypedValue2 : Node
{
    private object value;
    private System.TypeCode typeCode;

    public TypedValue2(object value, System.TypeCode typeCode)
    {
        this.value = value;
        this.typeCode = typeCode;
    }

    public object GetValue()
    {
        return value;
    }

    public void SetValue(object value)
    {
        this.value = value;
    }

    public System.TypeCode GetTypeCode()
    {
        return typeCode;
    }

    public void SetTypeCode(System.TypeCode typeCode)
    {
        this.typeCode = typeCode;
    }

    [System.Diagnostics.DebuggerStepThrough]
    public override void GetObjectData(IVisitor8 visitor)
    {
        visitor.Visit(this);
    }

    public override string ToString()
    {
        return GetValue().ToString();
    }
}
