/// <summary>
/// Scripting binding for createEvent, which builds an event from a type name string.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[ElementType(ElementKind.Interface)]
internal interface IEventFactory
{
    [BindingName("createEvent")]
    pk CreateEvent(string eventType);
}
