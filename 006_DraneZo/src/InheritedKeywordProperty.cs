/// <summary>
/// Describes a property that is inherited, with the value kind InheritedKeyword. Its static keyword
/// registry is filled once, in the static constructor, with five decoded names mapped to the
/// palette values Option1 to Option5, and every instance shares that registry. The initial value is
/// Option1, which is also the first keyword registered.
/// </summary>
internal sealed class InheritedKeywordProperty : CssValueReader
{
	private static Registry2<CssValue3> Keywords;

	static InheritedKeywordProperty()
	{
		Keywords = new Registry2<CssValue3>();
		Keywords.Register(StringDecoder2.GetString(1580456006), ValueCatalog.Palette.Option1);
		Keywords.Register(StringDecoder2.GetString(1580665988), ValueCatalog.Palette.Option2);
		Keywords.Register(StringDecoder2.GetString(1580690723), ValueCatalog.Palette.Option3);
		Keywords.Register(StringDecoder2.GetString(1580650739), ValueCatalog.Palette.Option4);
		Keywords.Register(StringDecoder2.GetString(1580456020), ValueCatalog.Palette.Option5);
	}

	public override string GetKeyName()
	{
		return StringDecoder2.GetString(1580378692);
	}

	public override ValueKind2 GetValueType()
	{
		return ValueKind2.InheritedKeyword;
	}

	public override bool IsInherited()
	{
		return true;
	}

	public override CssValue3 GetInitialValue()
	{
		return ValueCatalog.Palette.Option1;
	}

	public override Registry2<CssValue3> GetKeywords()
	{
		return Keywords;
	}
}
