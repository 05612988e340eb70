/// <summary>
/// Opens a Presentation from a stream or a file path, with a name and options.
/// </summary>
internal interface IStreamOpener2 {
  Presentation Open(System.IO.Stream stream, string name, xwp options);
  Presentation Open(string path, string name, xwp options);
}
