/*
 * COM-visible get and set of an nau range, plus GetLayout returning oi.
 */
using System.Runtime.InteropServices;

namespace DraneZo.Internal.Html.Dom
{
	[ComVisible(true)]
	[InterfaceVersion(VersionKind.V3)]
	internal interface IRangeHolder
    {
		nau GetRange();
		void SetRange(nau range);
		oi GetLayout();
    }
}
