/// <summary>
/// Returns SymbolScope.Empty for every style request, whether or not a name is given.
/// </summary>
internal sealed class DefaultStyleProvider2 : TracerFactory
{
	public override SymbolScope GetStyle()
	{
		return SymbolScope.Empty;
	}

	public override SymbolScope GetStyle(string name)
	{
		return GetStyle();
	}
}
