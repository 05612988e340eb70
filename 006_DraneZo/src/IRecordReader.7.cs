/*
 * Reads the record at an index from an lcr into an IRegexMatcher.
 */
using System.Resources;
using DraneZo;

internal interface IRecordReader
{
    IRegexMatcher ReadRecord(lcr reader, int index);
}
