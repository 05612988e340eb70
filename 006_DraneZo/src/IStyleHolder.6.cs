/*
 * COM-visible holder that publishes its CSS style declaration to script under the name style.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ElementMarker]
[nic]
[ExtensionKind(ElementKind.Interface)]
internal interface IStyleHolder
{
	[ElementName("style")]
	ICssStyleDeclaration Style { get; }
}
