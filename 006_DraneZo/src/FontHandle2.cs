/// <summary>
/// COM-visible, scriptable callback contract exposed under the DOM name EventListener, receiving
/// one DomEvent per HandleEvent call.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ScriptableAttribute]
[DomNameAttribute("EventListener")]
[PriorityAttribute((PriorityLevel)3)]
internal interface FontHandle2
{
	[DomNameAttribute("handleEvent")]
	void HandleEvent(DomEvent domEvent);
}
