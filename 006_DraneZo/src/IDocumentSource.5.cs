using System.Collections.Generic;

/// <summary>
/// Named source carrying a PdfToken and a replaceable list of long offsets.
/// </summary>
internal interface IDocumentSource
{
	PdfToken GetToken();

	string GetName();

	void SetName(string name);

	List<long> GetOffsets();

	void SetOffsets(List<long> offsets);
}
