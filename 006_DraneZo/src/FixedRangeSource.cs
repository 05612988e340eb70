/*
 * Range value whose minimum is always 0 and maximum always 100, overriding the base bounds.
 */
using System.Runtime.CompilerServices;

internal sealed class FixedRangeSource : StepRangeValue, IColorScheme, ConfigItemBase, IDescribable, ICatalogSerializable, IComparableRange
{
	[SpecialName]
	public override int GetMinimum()
	{
		return 0;
	}

	[SpecialName]
	public override int GetMaximum()
	{
		return 100;
	}
}
