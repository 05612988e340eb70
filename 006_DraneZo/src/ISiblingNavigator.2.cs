/*
 * COM-visible access to the previous and next element siblings, published under their script
 * names.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ElementMarker]
[nic]
[ExtensionKind(ElementKind.Interface)]
internal interface ISiblingNavigator
{
	[ElementName("previousElementSibling")]
	IElement PreviousElementSibling { get; }

	[ElementName("nextElementSibling")]
	IElement NextElementSibling { get; }
}
