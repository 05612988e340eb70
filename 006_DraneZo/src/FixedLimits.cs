/// <summary>
/// A step range with fixed bounds: GetMinimum always returns 200 and GetMaximum always returns 400,
/// whatever the instance state.
/// </summary>
internal sealed class FixedLimits : StepRangeValue, IColorScheme, ConfigItemBase, IDescribable, ICatalogSerializable, IComparableRange
{
    [global::System.Runtime.CompilerServices.SpecialName]
    public override int GetMinimum()
    {
        return 200;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override int GetMaximum()
    {
        return 400;
    }
}
