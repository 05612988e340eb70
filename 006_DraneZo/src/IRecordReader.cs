/// <summary>
/// Reads a record's short, count, length, name, offset, flags and ItemMeta header fields.
/// </summary>
internal interface IRecordReader
{
short ReadShort();
int ReadCount();
int ReadLength();
string ReadName();
int ReadOffset();
int ReadFlags();
ItemMeta ReadHeader();
}
