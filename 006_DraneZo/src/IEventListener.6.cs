/// <summary>
/// COM-visible EventListener interface; handleEvent receives the Event being dispatched and returns
/// nothing.
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(true)]
[global::DomInterface]
[global::JsName("EventListener")]
[global::ComInterfaceKind(global::VersionLevel.Level3)]
internal interface IEventListener
{
    [global::JsName("handleEvent")]
    void HandleEvent(Event p0);
}
