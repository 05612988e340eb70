/*
 * COM-visible interface with one parameterless Remove, tagged with the names ChildNode and remove.
 */
using System.Runtime.InteropServices;

[qua("ChildNode")]
[exh]
[qgm((lff)3)]
[ComVisible(true)]
internal interface IChildNode
{
	[qua("remove")]
	void Remove();
}
