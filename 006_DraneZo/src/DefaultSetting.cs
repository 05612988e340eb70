/*
 * Describes a non-inherited setting whose key comes from a decoded string and whose initial value
 * is the palette's primary value.
 */
#nullable enable

internal sealed class DefaultSetting : ExpressionParser5
{
	public override string GetKeyName()
	{
		return StringDecoder2.GetString(1580377192);
	}

	public override ValueKind2 GetValueType()
	{
		return ValueKind2.Setting;
	}

	public override CssValue3 GetInitialValue()
	{
		return ValueCatalog.Palette.PrimaryValue;
	}

	public override bool IsInherited()
	{
		return false;
	}
}
