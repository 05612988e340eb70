/// <summary>
/// Scriptable EventListener interface whose single handleEvent method receives ChangeEventArgs.
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(true)]
[ScriptableAttribute]
[SvgElementAttribute("EventListener")]
[ElementKindAttribute(ApiLevel.Public)]
internal interface IEventListener
{
    [SvgElementAttribute("handleEvent")]
    void HandleEvent(ChangeEventArgs e);
}
