/// <summary>
/// Yields a sequence of IBufferedStream entries from one enumerable method.
/// </summary>
internal interface IEntryProvider {
    System.Collections.Generic.IEnumerable<IBufferedStream> GetEntries();
}
