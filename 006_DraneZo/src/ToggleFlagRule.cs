/// <summary>
/// Keyword rule whose static map registers five looked-up keywords to Off, On and three mode
/// values. Toggle returns Off when the current value is Off and On for anything else, so the three
/// modes collapse to On. The default is Off, and the rule is not read-only.
/// </summary>
internal sealed class ToggleFlagRule : ColorKeywordBase
{
	private static Registry2<CssValue> Map;

	static ToggleFlagRule()
	{
		Map = new Registry2<CssValue>();
		Map.Register(StringTable5.Lookup(-844740210), Registry6.Defaults.Off);
		Map.Register(StringTable5.Lookup(-844988638), Registry6.Defaults.On);
		Map.Register(StringTable5.Lookup(-844986787), Registry6.Defaults.Mode3);
		Map.Register(StringTable5.Lookup(-844986772), Registry6.Defaults.Mode4);
		Map.Register(StringTable5.Lookup(-844986759), Registry6.Defaults.Mode5);
	}

	public override string Label
	{
		get { return StringTable5.Lookup(-844956108); }
	}

	public override ValueKind3 Category
	{
		get { return ValueKind3.Toggle; }
	}

	public override bool IsReadOnly
	{
		get { return false; }
	}

	public override CssValue Toggle(CssValue current, int index, ParseContext context)
	{
		if (current == Registry6.Defaults.Off)
		{
			return Registry6.Defaults.Off;
		}
		return Registry6.Defaults.On;
	}

	public override CssValue GetDefault()
	{
		return Registry6.Defaults.Off;
	}

	public override Registry2<CssValue> GetMap()
	{
		return Map;
	}
}
