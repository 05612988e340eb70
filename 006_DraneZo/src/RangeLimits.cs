/// <summary>
/// Fixed range: minimum 0, maximum 100, for every instance.
/// </summary>
internal sealed class RangeLimits : RangeBase2, IFontSource3, IBounds, INamed2, IDescribable, IPrintable
{
    [System.Runtime.CompilerServices.SpecialName]
    public override int MinimumValue()
    {
        return 0;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override int MaximumValue()
    {
        return 100;
    }
}
