/*
 * Reads a list of record entries from a stream, given an integer index.
 */
using System.Collections.Generic;
using System.IO;

internal interface IRecordReader
{
    List<RecordEntry> ReadRecords(Stream data, int index);
}
