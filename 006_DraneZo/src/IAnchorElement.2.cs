/*
 * Exposes a read-only href URL on COM-visible anchor elements through the DomProperty mapping.
 */
using System.Runtime.InteropServices;
using System.Security.Permissions;

[ComVisible(true), InteropMarker, Restricted, ComVersionAttribute(ComVersion.Version3)]
internal interface IAnchorElement
{
	[DomProperty("href")]
	IUrl Href { get; }
}
