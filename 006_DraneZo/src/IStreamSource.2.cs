/// <summary>
/// Stream source with a version number, flush and reset.
/// </summary>
internal interface IStreamSource {
    System.IO.Stream GetStream();
    int GetVersion();
    void Flush();
    void Reset();
}
