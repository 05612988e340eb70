/// <summary>
/// Exposes its Stream and writes an int value, with a switch for flushing.
/// </summary>
internal interface IStreamSink
{
    System.IO.Stream GetStream();

    void Write(int value, bool flush);
}
