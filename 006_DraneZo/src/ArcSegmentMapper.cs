/*
 * Exposes the fields of an ArcSegment as named read-write properties: X and Y, radii R1 and R2,
 * Angle, and two boolean flags. RegisterMembers pairs each resource-string name with a getter,
 * which wraps the field through elfy, and a setter, which converts the incoming value's ajoz()
 * result with Convert.ChangeType. ElementName and ElementNamespace give the element identity this
 * group is bound under.
 */
using System;

internal sealed class ArcSegmentMapper : StylePropertyGroupBase<ArcSegment>
{
    public override string ElementName() {
        return ResourceStrings.yfi(990701977);
    }
    public override string ElementNamespace() {
        return ResourceStrings.yfi(990702064);
    }
    protected override void RegisterMembers(PropertyCollectionBase<ArcSegment>.PropertyRegistrar registrar) {
        // Every entry is ReadWrite and supplies both delegates. If a name were paired with the
        // wrong getter/setter pair, the property would silently read or write another field.
        registrar.elgc(ResourceStrings.yfi(990437358), ValueKind.ReadWrite, new PropertyGetter<ArcSegment, CssValue>(GetX), new PropertySetter<ArcSegment, CssValue>(SetX));
        registrar.elgc(ResourceStrings.yfi(990437339), ValueKind.ReadWrite, new PropertyGetter<ArcSegment, CssValue>(GetY), new PropertySetter<ArcSegment, CssValue>(SetY));
        registrar.elgc(ResourceStrings.yfi(990702049), ValueKind.ReadWrite, new PropertyGetter<ArcSegment, CssValue>(GetR1), new PropertySetter<ArcSegment, CssValue>(SetR1));
        registrar.elgc(ResourceStrings.yfi(990702058), ValueKind.ReadWrite, new PropertyGetter<ArcSegment, CssValue>(GetR2), new PropertySetter<ArcSegment, CssValue>(SetR2));
        registrar.elgc(ResourceStrings.yfi(990384293), ValueKind.ReadWrite, new PropertyGetter<ArcSegment, CssValue>(GetAngle), new PropertySetter<ArcSegment, CssValue>(SetAngle));
        registrar.elgc(ResourceStrings.yfi(990702035), ValueKind.ReadWrite, new PropertyGetter<ArcSegment, CssValue>(GetLargeArcFlag), new PropertySetter<ArcSegment, CssValue>(SetLargeArcFlag));
        registrar.elgc(ResourceStrings.yfi(990702030), ValueKind.ReadWrite, new PropertyGetter<ArcSegment, CssValue>(GetSweepFlag), new PropertySetter<ArcSegment, CssValue>(SetSweepFlag));
    }
    private CssValue GetX(ArcSegment arc)
    {
        // The float is boxed to object before being wrapped by elfy, and all six other getters do
        // the same.
        return elfy((object)arc.X);
    }
    private void SetX(ArcSegment arc, CssValue value)
    {
        // Convert.ChangeType parses text with the current culture, so "2,5" means 2.5 in some
        // cultures and fails in others. A null ajoz() result throws InvalidCastException, because
        // float is a value type.
        arc.X = (float)Convert.ChangeType(value.ajoz(), typeof(float));
    }
    private CssValue GetY(ArcSegment arc)
    {
        return elfy((object)arc.Y);
    }
    private void SetY(ArcSegment arc, CssValue value)
    {
        arc.Y = (float)Convert.ChangeType(value.ajoz(), typeof(float));
    }
    private CssValue GetR1(ArcSegment arc)
    {
        return elfy((object)arc.R1);
    }
    private void SetR1(ArcSegment arc, CssValue value)
    {
        // Same conversion as the X setter; a string such as "abc" throws FormatException before R1
        // changes.
        arc.R1 = (float)Convert.ChangeType(value.ajoz(), typeof(float));
    }
    private CssValue GetR2(ArcSegment arc)
    {
        return elfy((object)arc.R2);
    }
    private void SetR2(ArcSegment arc, CssValue value)
    {
        arc.R2 = (float)Convert.ChangeType(value.ajoz(), typeof(float));
    }
    private CssValue GetAngle(ArcSegment arc)
    {
        return elfy((object)arc.Angle);
    }
    private void SetAngle(ArcSegment arc, CssValue value)
    {
        arc.Angle = (float)Convert.ChangeType(value.ajoz(), typeof(float));
    }
    private CssValue GetLargeArcFlag(ArcSegment arc)
    {
        return elfy((object)arc.LargeArcFlag);
    }
    private void SetLargeArcFlag(ArcSegment arc, CssValue value)
    {
        // Converting to bool accepts "true"/"False" in any case and treats a non-zero number as
        // true. Any other text throws FormatException and leaves the flag unchanged.
        arc.LargeArcFlag = (bool)Convert.ChangeType(value.ajoz(), typeof(bool));
    }
    private CssValue GetSweepFlag(ArcSegment arc)
    {
        return elfy((object)arc.SweepFlag);
    }
    private void SetSweepFlag(ArcSegment arc, CssValue value)
    {
        // Same conversion rules as the large-arc flag setter.
        arc.SweepFlag = (bool)Convert.ChangeType(value.ajoz(), typeof(bool));
    }
}
