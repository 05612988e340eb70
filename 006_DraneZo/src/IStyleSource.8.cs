/// <summary>
/// Supplies box model, font metrics, script context and style value.
/// </summary>
internal interface IStyleSource
{
	IBoxModel GetBoxModel();

	IFontMetrics2 GetFontMetrics();

	IScriptContext GetScriptContext();

	IStyleValue2 GetStyleValue();
}
