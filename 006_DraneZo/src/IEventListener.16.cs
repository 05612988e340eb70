/// <summary>
/// COM-visible EventListener whose handleEvent method receives a ctn DOM event.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[lda]
[odl("EventListener")]
[pmt(kar.All)]
internal interface IEventListener
{
    [odl("handleEvent")]
    void HandleEvent(ctn domEvent);
}
