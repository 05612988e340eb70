/// <summary>
/// NodeFilter exposed to script, whose acceptNode returns a short verdict for a node.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Export]
[DomName("NodeFilter")]
[ComVisible(CompatibilityLevel.Full)]
internal interface INodeFilter
{
  [DomName("acceptNode")]
  short AcceptNode(Config p0);
}
