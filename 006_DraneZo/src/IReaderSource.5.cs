/// <summary>
/// Supplies a TextReader.
/// </summary>
internal interface IReaderSource {
  System.IO.TextReader GetReader();
}
