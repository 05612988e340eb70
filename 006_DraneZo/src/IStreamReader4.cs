/// <summary>
/// Reads a list of SizedItem entries from a stream, given a count.
/// </summary>
internal interface IStreamReader4 {
    System.Collections.Generic.List<SizedItem> ReadEntries(System.IO.Stream stream, int count);
}
