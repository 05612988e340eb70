/*
 * Exposes the DOM ChildNode remove method, which takes no arguments and returns nothing.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomName("ChildNode")]
[DomMethod]
[Exposure(ExposureLevel.All)]
internal interface IRemovableNode
{
	[DomName("remove")]
	void Remove();
}
