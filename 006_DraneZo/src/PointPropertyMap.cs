/*
 * Binds Point's Y as a read-write script attribute. Assigned values are converted to float with
 * Convert.ChangeType, so an integer 2 becomes 2f and a double 0.25 becomes 0.25f.
 */
using System;

/// <summary>
/// Attribute binder for Point
/// </summary>
internal sealed class PointPropertyMap : BindingBase<Point> {

    public override string Tag { get { return StringTable.GetString(-74641253); } }
    public override string Namespace { get { return StringTable.GetString(-74637474); } }
    protected override void BindAttributes(BindingContext<Point>.PropertyBuilder context)
    {
        context.BindAttribute(StringTable.GetString(-74897035), ValueKind.ReadWrite, e => CreateValue(e.Y),
            (e, value) => e.Y = (float)Convert.ChangeType(value.GetRawValue(), typeof(float)));
    }

}
