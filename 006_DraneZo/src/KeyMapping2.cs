/// <summary>
/// Parser for a color-name value kind that resolves decoded keywords to palette entries. The
/// keywords live in one static registry shared by every instance, and the initial value is the
/// entry registered first.
/// </summary>
internal sealed class KeyMapping2 : NamedValueParser
{
	private static Registry2<CssValue3> values;

	static KeyMapping2()
	{
		// The static constructor builds the registry once with fifteen keyword-to-palette
		// registrations through fauj; the instance accessor below returns this same object, so any
		// change to it is seen by all instances.
		values = new Registry2<CssValue3>();
		values.fauj(StringDecoder2.GetString(1580456658), ValueCatalog.Palette.aftn);
		values.fauj(StringDecoder2.GetString(1580584386), ValueCatalog.Palette.afto);
		values.fauj(StringDecoder2.GetString(1580454560), ValueCatalog.Palette.aftp);
		values.fauj(StringDecoder2.GetString(1580449328), ValueCatalog.Palette.aftq);
		values.fauj(StringDecoder2.GetString(1580456679), ValueCatalog.Palette.aftr);
		values.fauj(StringDecoder2.GetString(1580449506), ValueCatalog.Palette.afts);
		values.fauj(StringDecoder2.GetString(1580449420), ValueCatalog.Palette.aftt);
		values.fauj(StringDecoder2.GetString(1580456584), ValueCatalog.Palette.aftu);
		values.fauj(StringDecoder2.GetString(1580456602), ValueCatalog.Palette.aftv);
		values.fauj(StringDecoder2.GetString(1580456612), ValueCatalog.Palette.aftw);
		values.fauj(StringDecoder2.GetString(1580456630), ValueCatalog.Palette.aftx);
		values.fauj(StringDecoder2.GetString(1580410183), ValueCatalog.Palette.afty);
		values.fauj(StringDecoder2.GetString(1580449478), ValueCatalog.Palette.aftz);
		values.fauj(StringDecoder2.GetString(1580449488), ValueCatalog.Palette.afua);
		values.fauj(StringDecoder2.GetString(1580699529), ValueCatalog.Palette.afni);
	}

	public override string GetKeyName()
	{
		// The key name comes from a decoded string separate from the fifteen keywords.
		return StringDecoder2.GetString(1580725767);
	}

	public override ValueKind2 GetValueType()
	{
		return ValueKind2.ColorName;
	}

	public override bool __n9d64a99af659c8417d6daca9()
	{
		return true;
	}

	public override CssValue3 GetInitialValue()
	{
		return ValueCatalog.Palette.aftn;
	}

	public override Registry2<CssValue3> __nfadff5bf2873f82e5cdd3424()
	{
		return values;
	}
}
