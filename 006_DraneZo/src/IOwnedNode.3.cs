/*
 * Node that exposes its owner element under the DomName ownerElement.
 */
using System.Runtime.InteropServices;

#pragma warning disable 1591

[ComVisible(true)]
[ElementMarker]
[DomObject]
[Config(ElementFlags.Visible | ElementFlags.Scriptable)]
internal interface IOwnedNode
{
    [DomName("ownerElement")]
    AttributeContext OwnerElement { get; }
}
