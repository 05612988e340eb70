/// <summary>
/// Describes the column-width style property: it is not inherited, its initial value is
/// Palette.Auto, and its keywords "auto" and "inherit" come from one static registry that every
/// instance shares.
/// </summary>
internal sealed class ColumnWidthProperty : NamedValueParser
{
	private static Registry2<CssValue3> keywords;

	static ColumnWidthProperty()
	{
		keywords = new Registry2<CssValue3>();
		keywords.Add("auto", Palette.Auto);
		keywords.Add("inherit", Palette.Inherit);
	}

	public override string GetKeyName()
	{
		return "column-width";
	}

	public override ValueKind2 GetValueType()
	{
		return ValueKind2.ColumnWidth;
	}

	public override bool IsInherited()
	{
		return false;
	}

	public override CssValue3 GetInitialValue()
	{
		return Palette.Auto;
	}

	public override Registry2<CssValue3> GetKeywords()
	{
		return keywords;
	}
}
