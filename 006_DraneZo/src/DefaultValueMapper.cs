/// <summary>
/// Resolves one named style property whose initial value is ValueCatalog.Palette.afnf, and exposes
/// a shared registry holding a single entry for that same value. Before the base class resolves a
/// value, a missing value or afnf itself is replaced with ValueCatalog.Palette.afmz, so the base
/// resolution never receives afnf.
/// </summary>
internal sealed class DefaultValueMapper : NamedResolver
{
	static DefaultValueMapper()
	{
		// Built once for the type, and every instance returns this same registry from the override
		// below.
		DefaultValueMapper.defaults = new Registry2<CssValue3>();
		DefaultValueMapper.defaults.fauj(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.afnf);
	}

	public override string GetKeyName()
	{
		return StringDecoder2.GetString(1580655555);
	}

	public override ValueKind2 GetValueType()
	{
		return (ValueKind2)373;
	}

	public override bool __n9d64a99af659c8417d6daca9()
	{
		return true;
	}

	public override CssValue3 GetInitialValue()
	{
		return ValueCatalog.Palette.afnf;
	}

	public override Registry2<CssValue3> __nfadff5bf2873f82e5cdd3424()
	{
		return DefaultValueMapper.defaults;
	}

	public override CssValue3 ResolveValue(Element6 element, StyleEngine engine, TextBoundary boundary, CssStyleDeclaration declaration, CssValue3 value, int index)
	{
		if (value == null || ValueCatalog.Palette.afnf == value)
		{
			value = ValueCatalog.Palette.afmz;
		}
		return base.ResolveValue(element, engine, boundary, declaration, value, index);
	}

	private static Registry2<CssValue3> defaults;
}
