/*
 * Script-visible contract exposing one read-only ownerElement property, typed as ContainerElement.
 */
using System.Runtime.InteropServices;

#nullable disable
[ComVisible(true)]
[Exposed]
[Scriptable]
[ApiVersion(ApiVersionKind.Level3)]
internal interface IAttrNode
{
  [DomName("ownerElement")]
  ContainerElement OwnerElement { get; }
}
