/// <summary>
/// Opens a stream, and closes a stream by integer id with a dispose flag.
/// </summary>
internal interface IStreamProvider {
    System.IO.Stream OpenStream();
    void CloseStream(int id, bool dispose);
}
