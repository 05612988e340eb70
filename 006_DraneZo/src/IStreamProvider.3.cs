/// <summary>
/// Declares opening a stream by path and saving a given stream.
/// </summary>
internal interface IStreamProvider : IMediaLoader {
    System.IO.Stream OpenStream(string path);

    void SaveStream(System.IO.Stream stream);
}
