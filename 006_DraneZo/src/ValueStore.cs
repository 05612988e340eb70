internal sealed partial class ValueStore : NameBuilderBase
{
	/// <summary>
	/// Read through GetPrimaryValues; only code inside this class can replace it, through the
	/// private setter.
	/// </summary>
	private ValueWriter3<int> primaryValues;
	/// <summary>
	/// Follows the same getter and private setter pattern as the primary values.
	/// </summary>
	private ValueAttributeBase<int> secondaryValues;

	internal ValueWriter3<int> GetPrimaryValues()
	{
		return primaryValues;
	}

	private void SetPrimaryValues(ValueWriter3<int> values)
	{
		primaryValues=values;
	}

	internal ValueAttributeBase<int> GetSecondaryValues()
	{
		return secondaryValues;
	}

	private void SetSecondaryValues(ValueAttributeBase<int> values)
	{
		secondaryValues=values;
	}
}
