internal sealed class DefaultRegistryProvider : ColorKeywordBase
{
	private static Registry2<CssValue> registry;

	/// <summary>
	/// Filled once per type; all instances share this registry.
	/// </summary>
	static DefaultRegistryProvider()
	{
		registry = new Registry2<CssValue>();
		registry.guzc(StringTable5.Lookup(-844740210), Registry6.Defaults.emyp);
		registry.guzc(StringTable5.Lookup(-844724744), Registry6.Defaults.engf);
		registry.guzc(StringTable5.Lookup(-844988638), Registry6.Defaults.engg);
		registry.guzc(StringTable5.Lookup(-844736838), Registry6.Defaults.emyw);
		registry.guzc(StringTable5.Lookup(-844726658), Registry6.Defaults.emzd);
	}

	public override string GetName()
	{
		return StringTable5.Lookup(-844676611);
	}

	public override ValueKind3 GetKind()
	{
		return ValueKind3.Keyword;
	}

	public override bool IsEnabled()
	{
		return false;
	}

	/// <summary>
	/// Same value as the first entry registered above, so the default is also a registered keyword.
	/// </summary>
	public override CssValue GetDefaultValue()
	{
		return Registry6.Defaults.emyp;
	}

	public override Registry2<CssValue> GetRegistry()
	{
		return registry;
	}
}
