/*
 * COM-visible DOM ChildNode interface whose single member, Remove, is exposed under the DOM name
 * remove.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomProperty("ChildNode")]
[Restricted]
[ComVersionAttribute(ComVersion.Version3)]
internal interface IChildNode
{
	[DomProperty("remove")]
	void Remove();
}
