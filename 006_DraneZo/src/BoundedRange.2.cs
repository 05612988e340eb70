/// <summary>
/// Reports a fixed range with minimum zero and maximum one hundred.
/// </summary>
internal sealed class BoundedRange : StepRangeValue, IColorScheme, ConfigItemBase, IDescribable, ICatalogSerializable, IComparableRange
{
	public override int GetMinimum()
	{
		return 0;
	}
	public override int GetMaximum()
	{
		return 100;
	}
}
