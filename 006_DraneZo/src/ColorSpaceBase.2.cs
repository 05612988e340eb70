/// <summary>
/// Turns an incoming value into a result and acts as a fixed-rank value that is its own view. The
/// nested resolver tries its cases in order, and the first match wins. InternedKey values are
/// wrapped in a ColorWrapper, and ColorSpaceBase instances come back unchanged. IOutlineSource
/// values become a PointLength scaled by 72 divided by a float read from the host, so a factor of
/// 96 gives 0.75. Otherwise any non-null AsDeviceSpace result is returned, with a fallback method
/// last. The base class returns itself from AsPaintable, AsDeviceSpace and AsObject, always reports
/// rank 1, ignores SetOffset, and leaves its values and offsets to subclasses.
/// </summary>
internal abstract class ColorSpaceBase : IBlendResult, CellBox, INumericValue2
{
    internal class ColorSpaceResolver : FactoryBase2
    {
        public override IBlendResult ResolveColorSpace(IBlendResult value, ChainedScope imageCreateOptions, ElementBase4 imageSource)
        {
            if (value is InternedKey)
            {
                return new ColorWrapper(value);
            }

            if (value is ColorSpaceBase)
            {
                return value;
            }

            if (value is IOutlineSource)
            {
                float factor = imageCreateOptions.GetHost().bpcf().fbqb();
                return PointLength.Create(value.AsPaintable().__n5583cc3375afaf9bb102045e(), StringTable5.Lookup(-844740173), 72 / factor);
            }

            CellBox webRequest = value.AsDeviceSpace();
            if (webRequest != null)
            {
                return (IBlendResult)webRequest;
            }

            return this.__nc777c5bfd5a1fbdbc2092107(value, imageCreateOptions, imageSource);
        }

        public override object Clone()
        {
            return MemberwiseClone();
        }
    }

    public int Rank()
        => 1;

    public void SetOffset(int offset)
    {
    }

    public abstract double __n5583cc3375afaf9bb102045e();
    public abstract double __n5583cc3375afaf9bb102045e(LengthValue2 length);
    public abstract bool IsEnabled();
    public abstract int Offset();
    public abstract int Offset(LengthValue2 length);

    public override INumericValue2 AsPaintable()
    {
        var qw = this;
        return qw;
    }

    public override CellBox AsDeviceSpace()
    {
        var qw = this;
        return qw;
    }

    public override object AsObject()
    {
        var qw = this;
        return qw;
    }
}
