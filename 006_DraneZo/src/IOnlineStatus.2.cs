/// <summary>
/// Restricted interface with one bool property, exposed under the DOM name onLine.
/// </summary>
[Restricted]
internal interface IOnlineStatus
{
	[DomProperty("onLine")]
	bool IsOnLine { get; }
}
