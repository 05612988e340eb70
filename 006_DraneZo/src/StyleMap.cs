/// <summary>
/// A named-value parser whose ten keywords map to palette values through one static registry,
/// filled once by the static constructor and shared by every instance. The first keyword's value is
/// also the initial value.
/// </summary>
internal sealed class StyleMap : NamedValueParser {
	private static Registry2<CssValue3> values;

	static StyleMap() {
		values = new Registry2<CssValue3>();
		values.fauj(StringDecoder2.GetString(1580671978), ValueCatalog.Palette.afnj);
		values.fauj(StringDecoder2.GetString(1580699529), ValueCatalog.Palette.afni);
		values.fauj(StringDecoder2.GetString(1580410025), ValueCatalog.Palette.afvs);
		values.fauj(StringDecoder2.GetString(1580410038), ValueCatalog.Palette.afvt);
		values.fauj(StringDecoder2.GetString(1580410712), ValueCatalog.Palette.afvu);
		values.fauj(StringDecoder2.GetString(1580410750), ValueCatalog.Palette.afvv);
		values.fauj(StringDecoder2.GetString(1580410649), ValueCatalog.Palette.afvw);
		values.fauj(StringDecoder2.GetString(1580410658), ValueCatalog.Palette.afvx);
		values.fauj(StringDecoder2.GetString(1580410816), ValueCatalog.Palette.afvy);
		values.fauj(StringDecoder2.GetString(1580410835), ValueCatalog.Palette.afvz);
	}

	public override string GetKeyName() {
		return StringDecoder2.GetString(1580379562);
	}

	public override ValueKind2 GetValueType() {
		return (ValueKind2)128;
	}

	public override bool __n9d64a99af659c8417d6daca9() {
		return true;
	}

	public override CssValue3 GetInitialValue() {
		return ValueCatalog.Palette.afnj;
	}

	/// <summary>
	/// Returns the shared registry itself, so changes made through it affect every StyleMap.
	/// </summary>
	public override Registry2<CssValue3> __nfadff5bf2873f82e5cdd3424() {
		return values;
	}
}
