/*
 * Titled list of long offsets, with its settings reported as a PdfObjectKind.
 */
using System.Collections.Generic;

internal interface ILongTable
{
	PdfObjectKind GetSettings();
	string GetTitle();
	void SetTitle(string value);
	List<long> GetOffsets();
	void SetOffsets(List<long> value);
}
