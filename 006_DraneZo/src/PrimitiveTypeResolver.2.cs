/// <summary>
/// Resolves one kind of CSS value through CodecBase. A static registry is filled once with seven
/// named defaults from Registry6.Defaults, under names looked up from StringTable5. The codec
/// reports a fixed type name and kind, is not nullable, and uses emzx as its default.
/// ResolveChecked lets the base resolve the token, then throws the parse error built from the token
/// when the result is a LengthValue3 whose PrimitiveType is not 1.
/// </summary>
internal sealed class PrimitiveTypeResolver : CodecBase
{
	private static Registry2<CssValue> registry = new Registry2<CssValue>();

	static PrimitiveTypeResolver()
	{
		registry.guzc(StringTable5.Lookup(-844991713), Registry6.Defaults.enbj);
		registry.guzc(StringTable5.Lookup(-844991710), Registry6.Defaults.enbk);
		registry.guzc(StringTable5.Lookup(-844700450), Registry6.Defaults.emzx);
		registry.guzc(StringTable5.Lookup(-844991689), Registry6.Defaults.enbl);
		registry.guzc(StringTable5.Lookup(-844991684), Registry6.Defaults.enbm);
		registry.guzc(StringTable5.Lookup(-844991537), Registry6.Defaults.enbn);
		registry.guzc(StringTable5.Lookup(-844991534), Registry6.Defaults.enbo);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetTypeName()
	{
		return StringTable5.Lookup(-844674048);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override ValueKind3 GetKind()
	{
		return (ValueKind3)268;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsNullable()
	{
		return false;
	}

	public override CssValue GetDefaultType()
	{
		return Registry6.Defaults.emzx;
	}

	public override Registry2<CssValue> GetRegistry()
	{
		return registry;
	}

	public override CssValue ResolveChecked(Token4 token, ParseContext context)
	{
		CssValue value = base.ResolveChecked(token, context);
		if (value is LengthValue3 && ((PrimitiveValue)value).PrimitiveType != 1)
		{
			throw ParseErrors.fapd(token.__n8122039cc8f56f8135d1af73());
		}
		return value;
	}
}
