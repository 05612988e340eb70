/// <summary>
/// Describes an event target with one handler per event kind, typed as DomEvent, UiEvent or
/// PageEvent.
/// </summary>
internal interface IEventHandlers : IEventTarget
{
    void OnEvent(DomEvent e);
    void OnClick(UiEvent e);
    void OnFocus(UiEvent e);
    void OnBlur(UiEvent e);
    void OnKeyDown(UiEvent e);
    void OnKeyUp(UiEvent e);
    void OnLoad(PageEvent e);
    void OnUnload(PageEvent e);
}
