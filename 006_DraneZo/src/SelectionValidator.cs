/// <summary>
/// Accepts one input only with a data source, and zero inputs only without one.
/// </summary>
internal sealed class SelectionValidator : FilterRule
{
	public override bool Accepts(ValueContext options)
	{
		if (GetInputCount() == 1)
		{
			if (options.IsDataSourcePresent())
			{
				return true;
			}
		}
		if (GetInputCount() == 0)
		{
			return !options.IsDataSourcePresent();
		}
		return false;
	}
}
