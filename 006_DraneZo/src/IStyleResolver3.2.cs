/// <summary>
/// COM-visible contract that gives a style value, its rule, and whether a style is present.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible(CompatibilityLevel.Level1)]
internal interface IStyleResolver3
{
	StyleValue GetStyle();
	IComInfo GetRule();
	bool HasStyle();
}
