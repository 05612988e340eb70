/// <summary>
/// Script-exposed dispatchEvent that takes a pk event and returns a bool.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[ElementType(ElementKind.Public)]
internal interface IEventDispatcher
{
    [BindingName("dispatchEvent")]
    bool DispatchEvent(pk evt);
}
