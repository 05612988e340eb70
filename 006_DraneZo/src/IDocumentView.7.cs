/*
 * COM-visible document holder that publishes its default view to script under the name
 * defaultView.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ElementMarker]
[nic]
[ExtensionKind(ElementKind.Interface)]
internal interface IDocumentView : IDocumentHolder
{
	[ElementName("defaultView")]
	IDocumentHolder DefaultView { get; }
}
