using System.Runtime.InteropServices;

using System.Runtime.CompilerServices;

using DraneZo;

/// <summary>
/// Script-visible as EventListener. handleEvent is its single callback and receives the event
/// object.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true), ComVisible, BindingName("EventListener"), ElementType(ElementKind.Dom)]
internal interface IEventListener {
    [BindingName("handleEvent")] void HandleEvent(pk evt);
}
