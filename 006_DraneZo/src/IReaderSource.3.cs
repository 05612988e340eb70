/// <summary>
/// Disposable source of an aahz reader.
/// </summary>
internal interface IReaderSource : System.IDisposable {
    aahz GetReader();
}
