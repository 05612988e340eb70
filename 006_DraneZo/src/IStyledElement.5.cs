/*
 * COM-visible element that exposes its ICssStyleDeclaration through the Style property.
 */
using System.Runtime.InteropServices;
[ComVisible(true)]
[vgw]
[obp]
[jcd((oad)3)]
internal interface IStyledElement
{
	[fxe("style")]
	ICssStyleDeclaration Style { get; }
}
