/*
 * Exposes a single remove() method to script and COM under the DOM ChildNode name.
 */
using System.Runtime.InteropServices;

[DomName("ChildNode")]
[Scriptable]
[ComVisible(true)]
[ComType(ExposureLevel.Full)]
internal interface IChildNodeRemovable
{
	[DomName("remove")]
	void Remove();
}
