/// <summary>
/// Parses a property that uses a shared lookup registry. Before resolving, it turns the value afpb
/// into afni.
/// </summary>
internal sealed class PassThroughRule : NamedValueParser
{
	public override string GetKeyName()
	{
		return StringDecoder2.GetString(1580692459);
	}

	public override ValueKind2 GetValueType()
	{
		return ValueKind2.xkcs;
	}

	public override bool __n9d64a99af659c8417d6daca9()
	{
		return false;
	}

	public override CssValue3 GetInitialValue()
	{
		return ValueCatalog.Palette.afni;
	}

	public override Registry2<CssValue3> __nfadff5bf2873f82e5cdd3424()
	{
		return ValueCatalog.Lookups.jj.afma;
	}

	public override CssValue3 ResolveValue(Element6 backend, StyleEngine element, TextBoundary context, CssStyleDeclaration dom, CssValue3 initialValue, int seedHasher)
	{
		// This is a reference comparison, so it catches only that exact catalog instance.
		if (initialValue == ValueCatalog.Palette.afpb)
		{
			return ValueCatalog.Palette.afni;
		}
		return base.ResolveValue(backend, element, context, dom, initialValue, seedHasher);
	}
}
