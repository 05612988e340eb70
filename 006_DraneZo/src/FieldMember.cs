/*
 * Adapts a reflected field to MemberBase, reading and writing its value through FieldInfo.
 */
using System;
using System.Reflection;

internal sealed class FieldMember : MemberBase
{
    private readonly FieldInfo field;

    public FieldMember(FieldInfo field, String enumName = null, PropertyInfo accessableByProperty = null)
        : base(field.FieldType, enumName, accessableByProperty)
    {
        this.field = field;
    }

    public override bool IsWritable
    {
        get
        {
            // Reports false only for readonly fields, which carry the InitOnly flag.
            return (field.Attributes & FieldAttributes.InitOnly) != FieldAttributes.InitOnly;
        }
    }

    protected override Object GetValue(Object obj)
    {
        return field.GetValue(obj);
    }

    /// <summary>
    /// A null obj targets a static field; an instance field needs a target of its declaring type.
    /// </summary>
    protected override void SetValue(Object obj, Object value)
    {
        field.SetValue(obj, value);
    }
}
