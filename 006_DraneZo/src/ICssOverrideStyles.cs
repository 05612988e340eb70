/*
 * Extends the CSS document view with a getOverrideStyle binding returning a style declaration for
 * an element and pseudo-element string.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Legacy]
[Exposed]
[ComponentFlags(SpecLevel.Level3)]
internal interface ICssOverrideStyles : ICssDocumentView
{
	[Binding("getOverrideStyle")]
	ICssStyleDeclaration GetOverrideStyle(ElementNode element, string pseudoElement);
}
