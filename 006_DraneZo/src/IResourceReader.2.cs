/// <summary>
/// Opens a resource stream by URI string and reports whether resources are available.
/// </summary>
internal interface IResourceReader
{
    System.IO.Stream OpenResource(string uri);
    bool IsAvailable();
}
