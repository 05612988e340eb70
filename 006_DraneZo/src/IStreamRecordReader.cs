/// <summary>
/// Reads a list of olw records from a stream, given a count.
/// </summary>
internal interface IStreamRecordReader {
    System.Collections.Generic.List<olw> ReadRecords(System.IO.Stream stream, int count);
}
