/// <summary>
/// COM-visible node filter whose acceptNode returns a short code for each node.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[InteropMarker]
[DomProperty("NodeFilter")]
[ComVersionAttribute((ComVersion)3)]
internal interface INodeFilter
{
  [DomProperty("acceptNode")]
  short AcceptNode(ElementRef2 node);
}
