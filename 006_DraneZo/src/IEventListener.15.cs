/// <summary>
/// DOM EventListener whose handleEvent method receives a single DomEvent.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[CssName("EventListener")]
[JsAccess(JsExposureKind.Full)]
internal interface IEventListener
{
	[CssName("handleEvent")]
	void HandleEvent(DomEvent domEvent);
}
