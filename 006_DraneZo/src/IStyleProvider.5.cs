/*
 * COM-visible DOM interface that adds getOverrideStyle, which returns a style declaration for an
 * element and a pseudo-element.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomInterface]
[DomMethod]
[Exposure(ExposureLevel.All)]
internal interface IStyleProvider : IDocumentStyleSheets
{
	[DomName("getOverrideStyle")]
	ICssStyleDeclaration GetOverrideStyle(CodeEntry element, string pseudoElement);
}
