/// <summary>
/// Reads a given number of FrameInfo records from a stream.
/// </summary>
internal interface IRecordReader
{
    System.Collections.Generic.List<FrameInfo> ReadRecords(System.IO.Stream stream, int count);
}
