internal sealed partial class LabColorModel : ColorSpaceBase
{
    private double[] range;
    public LabColorModel(IItemList3 items, INamedItem name) : this(items)
    {
        dado = name;
    }
    public override void Transform(double[] source, double[] target)
    {
        eiqs(source, target);
    }
    public override ColorSpaceKind2 __nad67ac9fdcce13beeb3dd6c9()
    {
        return ColorSpaceKind2.Lab;
    }
    public override int ChannelCount()
    {
        return 3;
    }
    public override IItemSource CreateConverter()
    {
        return new WhitePointReference();
    }
    protected override bool IsValidLab(double[] values)
    {
        if (!base.IsValidLab(values))
        {
            return false;
        }
        // L* must lie in 0..100, and a* and b* must lie within bounds from czlf(): its entries 0
        // and 1 bound a*, and entries 2 and 3 bound b*.
        if (values[0] < 0 || values[0] > 100) {
            return false;
        }
        if (values[1] < czlf()[0] || values[1] > czlf()[1]) {
            return false;
        }
        if (values[2] < czlf()[2] || values[2] > czlf()[3]) {
            return false;
        }
        return true;
    }
    public override double[] __nc030a031308d72cbed5f27a4(double[] values)
    {
        if (values == null || values.Length != 3)
        {
            throw new System.ArgumentException(StringTable.bjbg(391512948));
        }
        double lightness = values[0], aStar = values[1], bStar = values[2];
        double fy = (lightness + 16.0) / 116.0;
        double fx = fy + aStar / 500.0, fyValue = fy, fz = fy - bStar / 200.0;
        double x = eiqu()[0] * InverseCompand(fx), y = eiqu()[1] * InverseCompand(fyValue), z = eiqu()[2] * InverseCompand(fz);
        double[] result = new double[] { x, y, z };
        return result;
    }
    private double InverseCompand(double value)
    {
        // Above 6/29 the inverse is a cube; below it, the linear segment 3·(6/29)²·(t − 4/29) is
        // used, since 16/116 equals 4/29.
        if (value >= 6.0 / 29) {
            return value * value * value;
        }
        return (value - 16.0 / 116) * 3.0 * (6.0 / 29) * (6.0 / 29);
    }
}
