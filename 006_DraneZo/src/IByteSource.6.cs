/// <summary>
/// Supplies a stream and switches integer-identified flags on or off.
/// </summary>
internal interface IByteSource {
    System.IO.Stream GetStream();
    void SetFlag(int flag, bool value);
}
