/// <summary>
/// Describes an always-enabled keyword property of kind PageNumberCount whose default is enda. A
/// static registry shared by all instances maps three keywords to the enda, enjz and enka defaults,
/// and the static constructor fills it once.
/// </summary>
internal sealed class ModeSettings : ColorKeywordBase
{
	private static Registry2<CssValue> registry;

	public override string GetLabel()
	{
		return StringTable5.Lookup(-844951598);
	}

	public override ValueKind3 GetKind()
	{
		return ValueKind3.PageNumberCount;
	}

	public override bool IsEnabled()
	{
		return true;
	}

	public override CssValue GetDefaultValue()
	{
		return Registry6.Defaults.enda;
	}

	public override Registry2<CssValue> GetRegistry()
	{
		return registry;
	}

	static ModeSettings()
	{
		registry = new Registry2<CssValue>();
		registry.guzc(StringTable5.Lookup(-844700494), Registry6.Defaults.enda);
		registry.guzc(StringTable5.Lookup(-844736011), Registry6.Defaults.enjz);
		registry.guzc(StringTable5.Lookup(-844987185), Registry6.Defaults.enka);
	}
}
