/// <summary>
/// Reports onLine, the navigator's online state, as a bool.
/// </summary>
[Dom]
internal interface INavigatorOnline
{
	[CssName("onLine")]
	bool OnLine { get; }
}
