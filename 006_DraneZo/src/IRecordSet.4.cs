/*
 * Named record set holding records and a list of long offsets.
 */
using System.Collections.Generic;

internal interface IRecordSet
{
	PdfObjectType GetRecords();

	string GetName();

	void SetName(string name);

	List<long> GetOffsets();

	void SetOffsets(List<long> offsets);
}
