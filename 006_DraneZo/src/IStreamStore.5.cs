/// <summary>
/// Text codec that can open a stream by name and save a given stream.
/// </summary>
internal interface IStreamStore: ITextCodec
{
  System.IO.Stream OpenStream(string name);
  void SaveStream(System.IO.Stream stream);
}
