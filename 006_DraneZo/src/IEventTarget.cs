/// <summary>
/// Script-visible target whose dispatchEvent takes ChangeEventArgs and returns a boolean result.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]

[Scriptable]

[ApiVersion(ApiVersionKind.Level3)]

internal interface IEventTarget

{
	[DomName("dispatchEvent")]

	bool DispatchEvent(ChangeEventArgs eventArgs);

}
