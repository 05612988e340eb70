/// <summary>
/// Wraps a colour with a solid fill style; the constructor goes through SetTarget, so the same
/// ValidationHelpers check applies at construction and on every later change.
/// </summary>
internal sealed class Shape2 : ResourceHolderBase2
{
    public Shape2(RgbaColor icon) : base(FillStyle2.Solid)
    {
        this.SetTarget(icon);
    }

    public RgbaColor GetTarget()
    {
        RgbaColor result = this.target;
        return result;
    }

    public void SetTarget(RgbaColor value)
    {
        ValidationHelpers.ThrowIfNull(value, StringDecoder2.GetString(1580704460));
        this.target = value;
    }

    private RgbaColor target;
}
