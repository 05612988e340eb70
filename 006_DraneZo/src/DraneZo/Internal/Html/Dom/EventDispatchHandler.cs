/*
 * COM-visible delegate that receives a sender object and an sfu argument.
 */
using System.Runtime.InteropServices;

namespace DraneZo.Internal.Html.Dom
{
	[ComVisible(true)]
	[InterfaceVersion(VersionKind.V3)]
	internal delegate void EventDispatchHandler(object sender, sfu args);
}
