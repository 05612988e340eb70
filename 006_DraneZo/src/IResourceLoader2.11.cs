/// <summary>
/// Loads an rpa resource from a stream or a path, with a name and gem options.
/// </summary>
internal interface IResourceLoader2 {
  rpa Load(System.IO.Stream stream, string name, gem options);
  rpa Load(string path, string name, gem options);
}
