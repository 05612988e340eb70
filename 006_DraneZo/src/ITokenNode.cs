/*
 * Token node with a PdfObjectType kind, editable text and an editable list of long offsets.
 */
using System.Collections.Generic;

internal interface ITokenNode
{
	PdfObjectType GetKind();

	string GetText();

	void SetText(string p0);

	List<long> GetOffsets();

	void SetOffsets(List<long> p0);
}
