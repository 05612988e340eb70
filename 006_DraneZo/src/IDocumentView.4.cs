/// <summary>
/// COM-visible, restricted host contract that exposes its default view under the DOM name
/// defaultView.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[InteropMarker]
[Restricted]
[ComVersionAttribute((ComVersion)3)]
internal interface IDocumentView: IDocumentHost {
  [DomProperty("defaultView")]
  IDocumentHost DefaultView {
    get;
  }
}
