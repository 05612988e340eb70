/// <summary>
/// Script-dispatched navigator object with a read-only flag bound to the name onLine.
/// </summary>
[Dispatch]
internal interface INavigatorInfo
{
	[BindingName("onLine")]
	bool OnLine { get; }
}
