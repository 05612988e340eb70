/// <summary>
/// Resolves a color-typed value key with a standard palette initial value and a static registry of
/// one named palette entry.
/// </summary>
internal sealed class PaletteValueResolver : ResolverBase4
{
	/// <summary>
	/// Built once in the static constructor and shared by all instances, so changes to the returned
	/// registry affect every resolver.
	/// </summary>
	private static readonly Registry2<CssValue3> values;

	static PaletteValueResolver()
	{
		values = new Registry2<CssValue3>();
		values.fauj(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.afnf);
	}

	public override string GetKeyName()
	{
		return StringDecoder2.GetString(1580378219);
	}

	public override ValueKind2 GetValueType()
	{
		return ValueKind2.Color;
	}

	public override bool __n9d64a99af659c8417d6daca9()
	{
		return false;
	}

	public override CssValue3 GetInitialValue()
	{
		return ValueCatalog.Palette.Standard2;
	}

	public override Registry2<CssValue3> __nfadff5bf2873f82e5cdd3424()
	{
		return values;
	}
}
