#pragma warning disable 1591

internal interface IResourceLoader
{
    /// <summary>
    /// IsAvailable lets callers check the loader before opening a stream by path.
    /// </summary>
    global::System.IO.Stream OpenStream(string path);

    bool IsAvailable();
}
