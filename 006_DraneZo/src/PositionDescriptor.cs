/*
 * Exposes PositionNode to script with one read-write property bound to Y, converting incoming
 * values to float.
 */
using System;

internal sealed class PositionDescriptor : ElementBinding<PositionNode>
{
    public PositionDescriptor(BindingContext context) : base(context)
    {
    }
    public override string GetEntityName() => StringTable.GetString(-880899564);
    public override string GetEntityPath() => StringTable.GetString(-880900055);
    protected override void DefineMembers(AttributeRegistry<PositionNode>.Builder builder)
    {
        builder.AddProperty(StringTable.GetString(-881148712), MemberKind.ReadWrite, GetY, SetY);
    }
    private ScriptValue2 GetY(PositionNode element)
    {
        return Wrap((object)element.Y);
    }
    private void SetY(PositionNode element, ScriptValue2 value)
    {
        // Convert.ChangeType accepts numbers or numeric strings. A null value throws
        // InvalidCastException, because float is a value type.
        element.Y = (float)Convert.ChangeType(value.ToObject(), typeof(float));
    }
}
