/*
 * Returns stream contexts as an enumerable sequence.
 */
using System.Collections.Generic;

internal interface IRecordSource
{
	IEnumerable<IStreamContext> GetRecords();
}
