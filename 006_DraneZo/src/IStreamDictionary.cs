/*
 * PdfDictionary that enumerates string-keyed IDocumentObject entries. It adds accessors for a text
 * run, an owner, two toggles and a pixel buffer, plus indirect and empty checks.
 */
using System.Collections.Generic;

internal interface IStreamDictionary : PdfDictionary, IDocumentObject, IDomNode, IEnumerable<KeyValuePair<string, IDocumentObject>>, System.Collections.IEnumerable
{
	ITextRun GetTextRun();

	IDocumentObject GetOwner();

	IToggleable GetFirstToggle();

	IToggleable GetSecondToggle();

	bool IsIndirect();

	bool IsEmpty();

	IPixelBuffer GetPixelBuffer();
}
