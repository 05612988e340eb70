/// <summary>
/// Accepts options only when both returned values, converted with ckui to Unit.fjbn, reach the
/// threshold read once from the CSS value's float with code 28.
/// </summary>
internal sealed class ThresholdFilter : FilterBase2
{
    private readonly float threshold;

    public ThresholdFilter(string a, CssValue b)
        : base(a, b)
    {
        this.threshold = ((PrimitiveValue)b).GetFloatValue(28);
    }

    public override bool Accepts(IDocumentOptions a)
    {
        if (a.__nae3ab2a56ed455d154e204d7().ckui(Unit.fjbn) >= this.threshold && a.__ncfbbee35ed8f0cebb98cd5e7().ckui(Unit.fjbn) >= this.threshold)
        {
            return true;
        }
        return false;
    }
}
