/// <summary>
/// Script-exposed listener whose handleEvent name matches the DOM EventListener method.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ElementMarker]
[DomName("EventListener")]
    [Config(ElementFlags.Exposed | ElementFlags.Scriptable)]
internal 
    interface IEventListener3 {
        [DomName("handleEvent")]
        void  HandleEvent(ceh  evt) ;
    }
