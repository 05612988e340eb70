/*
 * COM-visible source that supplies a description pair and element info and reports whether it is
 * empty.
 */
using System.Runtime.InteropServices;

[ComType(ExposureLevel.Basic)]
[ComVisible(true)]
internal interface IDocumentSource
{
	IDescriptionPair GetPair();

	IElementInfo GetElementInfo();

	bool IsEmpty();
}
