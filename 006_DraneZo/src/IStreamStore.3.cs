/// <summary>
/// String codec that also opens streams by name and saves them.
/// </summary>
internal interface IStreamStore : IStringCodec {
    System.IO.Stream OpenStream(string name);
    void SaveStream(System.IO.Stream stream);
}
