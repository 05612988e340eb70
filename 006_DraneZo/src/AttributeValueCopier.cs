/// <summary>
/// Copies an incoming SvgAngle's string value onto the held typed value.
/// </summary>
internal sealed class AttributeValueCopier : NotifyingCache<SvgAngle>
{
    protected override void __n5fedb73cb170a0acb1d745e0(SvgAngle value)
    {
        GetTypedValue().ValueAsString = value.ValueAsString;
    }
}
