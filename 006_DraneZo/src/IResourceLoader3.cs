/// <summary>
/// Opens named resource streams and reports whether the loader is available.
/// </summary>
internal interface IResourceLoader3
{
    System.IO.Stream Open(string name);
    bool IsAvailable();
}
