/// <summary>
/// Color-valued, non-inherited feature with one named allowed value besides its initial value.
/// </summary>
internal sealed class DefaultFeature : ResolverBase4
{
	private static readonly Registry2<CssValue3> allowedValues;

	static DefaultFeature()
	{
		allowedValues = new Registry2<CssValue3>();
		allowedValues.Add(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.Fallback);
	}

	public override string GetKeyName() => StringDecoder2.GetString(1580379887);

	public override ValueKind2 GetValueType() => ValueKind2.Color;

	public override bool IsInherited() => false;

	public override CssValue3 GetInitialValue() => ValueCatalog.Palette.Standard2;

	public override Registry2<CssValue3> GetAllowedValues() => allowedValues;
}
