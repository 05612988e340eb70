/*
 * COM-visible accessor for metadata, streams, outlines and links, with SetAction overloaded for an
 * ElementBinding or an sip action.
 */
using System.Runtime.InteropServices;

namespace DraneZo.Internal.Html.Dom
{
	[ComVisible(true)]
	[InterfaceVersion(VersionKind.V1)]
	internal interface IDocumentInfo2
	{
		ptp GetMetadata();
		fdd GetStreams();
		ogh GetOutlines();
		nzv GetLinks();
		void SetAction(ElementBinding binding);
		void SetAction(sip action);
	}
}
