/// <summary>
/// Supplies a jp context and a GlyphIdList state.
/// </summary>
internal interface IContextProvider2
{
	jp GetContext();

	GlyphIdList GetState();
}
