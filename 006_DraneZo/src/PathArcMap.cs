/*
 * Registers seven attributes of a PathArcSegment (two coordinates, two radii, an angle and two
 * flags) so that each can be read as a CssValue and written from one. MapAttributes gives the base
 * class one getter and one setter delegate per attribute, each keyed by a resource string, and the
 * base class decides when they run. Getters box the segment's float or bool to object and pass it
 * to elfy. Setters take value.ajoz() and convert it with Convert.ChangeType, so a bad value
 * surfaces as an exception thrown from the setter.
 */
using System;

internal sealed class PathArcMap : StylePropertyGroupBase<PathArcSegment>
{
    public override string TagName
    {
        get { return ResourceStrings.yfi(990701630); }
    }

    public override string NamespaceUri
    {
        get { return ResourceStrings.yfi(990702064); }
    }

    protected override void MapAttributes(PropertyCollectionBase<PathArcSegment>.PropertyRegistrar registrar)
    {
        // Every call pairs a resource-string key with ValueKind.Attribute and a getter/setter
        // bound to this instance. A new attribute needs a call here as well as both methods,
        // because these calls are the only place the delegates are wired.
        registrar.elgc(ResourceStrings.yfi(990437358), ValueKind.Attribute, new PropertyGetter<PathArcSegment, CssValue>(GetX), new PropertySetter<PathArcSegment, CssValue>(SetX));
        registrar.elgc(ResourceStrings.yfi(990437339), ValueKind.Attribute, new PropertyGetter<PathArcSegment, CssValue>(GetY), new PropertySetter<PathArcSegment, CssValue>(SetY));
        registrar.elgc(ResourceStrings.yfi(990702049), ValueKind.Attribute, new PropertyGetter<PathArcSegment, CssValue>(GetR1), new PropertySetter<PathArcSegment, CssValue>(SetR1));
        registrar.elgc(ResourceStrings.yfi(990702058), ValueKind.Attribute, new PropertyGetter<PathArcSegment, CssValue>(GetR2), new PropertySetter<PathArcSegment, CssValue>(SetR2));
        registrar.elgc(ResourceStrings.yfi(990384293), ValueKind.Attribute, new PropertyGetter<PathArcSegment, CssValue>(GetAngle), new PropertySetter<PathArcSegment, CssValue>(SetAngle));
        registrar.elgc(ResourceStrings.yfi(990702035), ValueKind.Attribute, new PropertyGetter<PathArcSegment, CssValue>(GetLargeArcFlag), new PropertySetter<PathArcSegment, CssValue>(SetLargeArcFlag));
        registrar.elgc(ResourceStrings.yfi(990702030), ValueKind.Attribute, new PropertyGetter<PathArcSegment, CssValue>(GetSweepFlag), new PropertySetter<PathArcSegment, CssValue>(SetSweepFlag));
    }

    private CssValue GetX(PathArcSegment segment)
    {
        // The cast boxes the float to object before it reaches elfy; Y, R1, R2 and Angle follow
        // the same pattern.
        return elfy((object)segment.X);
    }

    private void SetX(PathArcSegment segment, CssValue value)
    {
        // Convert.ChangeType uses the current culture, so the string "1.5" parses only where '.'
        // is the decimal separator. A null from ajoz() throws InvalidCastException because float
        // is a value type, and a value that is not IConvertible throws the same exception. A
        // double such as 1.7 becomes 1.7f, with float rounding.
        segment.X = (float)Convert.ChangeType(value.ajoz(), typeof(float));
    }

    private CssValue GetY(PathArcSegment segment)
    {
        return elfy((object)segment.Y);
    }

    private void SetY(PathArcSegment segment, CssValue value)
    {
        segment.Y = (float)Convert.ChangeType(value.ajoz(), typeof(float));
    }

    private CssValue GetR1(PathArcSegment segment)
    {
        return elfy((object)segment.R1);
    }

    private void SetR1(PathArcSegment segment, CssValue value)
    {
        segment.R1 = (float)Convert.ChangeType(value.ajoz(), typeof(float));
    }

    private CssValue GetR2(PathArcSegment segment)
    {
        return elfy((object)segment.R2);
    }

    private void SetR2(PathArcSegment segment, CssValue value)
    {
        segment.R2 = (float)Convert.ChangeType(value.ajoz(), typeof(float));
    }

    private CssValue GetAngle(PathArcSegment segment)
    {
        return elfy((object)segment.Angle);
    }

    private void SetAngle(PathArcSegment segment, CssValue value)
    {
        segment.Angle = (float)Convert.ChangeType(value.ajoz(), typeof(float));
    }

    private CssValue GetLargeArcFlag(PathArcSegment segment)
    {
        return elfy((object)segment.LargeArcFlag);
    }

    private void SetLargeArcFlag(PathArcSegment segment, CssValue value)
    {
        // For bool, a numeric source maps nonzero to true and 0 to false (2.0 gives true). A
        // string must read "true" or "false" in any letter case; "1" throws FormatException and
        // null throws InvalidCastException.
        segment.LargeArcFlag = (bool)Convert.ChangeType(value.ajoz(), typeof(bool));
    }

    private CssValue GetSweepFlag(PathArcSegment segment)
    {
        return elfy((object)segment.SweepFlag);
    }

    private void SetSweepFlag(PathArcSegment segment, CssValue value)
    {
        // Same conversion rules as SetLargeArcFlag; the two flags are set independently of each
        // other and of the radii.
        segment.SweepFlag = (bool)Convert.ChangeType(value.ajoz(), typeof(bool));
    }
}
