/// <summary>
/// COM-visible factory whose createEvent builds an Event from a string argument.
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(true)]
[global::Bindable]
[global::ComInterfaceKind(global::VersionLevel.Level3)]
internal interface IEventFactory
{
    [global::JsName("createEvent")]
    Event CreateEvent(string p0);
}
