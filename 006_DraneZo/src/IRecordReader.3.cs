/*
 * Reads a list of page contents from a stream, given a count.
 */
using System.Collections.Generic;
using System.IO;
internal interface IRecordReader
{
    List<PageContent> Read(Stream stream, int count);
}
