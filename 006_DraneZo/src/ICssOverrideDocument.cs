/*
 * Extends the style-sheet document with getOverrideStyle, which takes an element and a string and
 * returns a declaration.
 */
using System.Runtime.InteropServices;

[Exposed]
[Css]
[RemoteAccess(AccessFlags.All)]
[ComVisible(true)]
internal interface ICssOverrideDocument : ICssDocument
{
	[DomName("getOverrideStyle")]
	ICssStyleDeclaration GetOverrideStyle(Element3 p0, string p1);
}
