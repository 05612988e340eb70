/*
 * Enum exposed to scripts as ShadowRootMode with values open and closed; Open is 0, so a default
 * value means open.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposed]
[DomName("ShadowRootMode")]
[RemoteAccess(AccessFlags.ReadWrite)]
internal enum ShadowRootMode
{
	[DomName("open")]
	Open,
	[DomName("closed")]
	Closed
}
