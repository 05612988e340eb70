/*
 * Describes a non-inherited policy value whose initial value is the palette's secondary value.
 */
#nullable enable

internal sealed class PolicyRegistry : ResolverBase4
{
	/// <summary>
	/// Built once in the static constructor with a single entry, and shared by every instance
	/// through GetValues.
	/// </summary>
	private static Registry2<CssValue3> values;

	static PolicyRegistry()
	{
		values = new Registry2<CssValue3>();
		values.Add(StringDecoder2.GetString(1580671978), ValueCatalog.Palette.SecondaryValue);
	}

	public override string GetKeyName()
	{
		return StringDecoder2.GetString(1580379318);
	}

	public override ValueKind2 GetValueType()
	{
		return ValueKind2.Policy;
	}

	public override bool IsInherited()
	{
		return false;
	}

	public override CssValue3 GetInitialValue()
	{
		return ValueCatalog.Palette.SecondaryValue;
	}

	public override Registry2<CssValue3> GetValues()
	{
		return values;
	}
}
