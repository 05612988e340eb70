/// <summary>
/// Scriptable binding exposing a read-only style declaration under the script name style.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[BrowserApi]
[Scope(ElementKind.All)]
internal interface IHasStyle2
{
	[Tag("style")]
	ICssStyleDeclaration Style2
	{
		get;
	}
}
