/*
 * An IBuildable that yields an IDomImplementation from a DocumentSession2.
 */
using DraneZo.Tagged;

internal interface IRecordReader2 : IBuildable
{
IDomImplementation ReadRecord(DocumentSession2 entryDictionary);
}
