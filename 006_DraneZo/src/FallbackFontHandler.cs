/// <summary>
/// Answers a base type's four queries with fixed values: a name from the string table, a cast kind
/// code, false, and the shared CssValues.czi.aydr default.
/// </summary>
internal sealed class FallbackFontHandler : dky
{
	public override string __ndda0a601cb8170c7a91cad7a()
	{
		return StringTable2.ezih(936414577);
	}

	public override CssValueType GetKindCode()
	{
		return (CssValueType)376;
	}

	public override bool __n1bd404801538898e3acda441()
	{
		return false;
	}

	public override CssValue GetDefaultFlag()
	{
		return CssValues.czi.aydr;
	}
}
