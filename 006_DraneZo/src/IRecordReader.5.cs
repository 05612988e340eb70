/*
 * Reads a given count of records from a stream into a list.
 */
using System.Collections.Generic;
using System.IO;

internal interface IRecordReader
{
	List<RecordEntry> ReadRecords(Stream stream, int count);
}
