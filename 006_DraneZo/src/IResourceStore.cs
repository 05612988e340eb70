/// <summary>
/// Opens a named resource as a stream and saves one from a stream.
/// </summary>
internal interface IResourceStore : abgk {
    System.IO.Stream OpenResource(string name);
    void SaveResource(System.IO.Stream stream);
}
