/// <summary>
/// Loads a Route from a stream or a path, resolved against a base URI.
/// </summary>
internal interface IStreamLoader
{
    Route Load(System.IO.Stream stream, string baseUri, LoadOptions options);
    Route Load(string path, string baseUri, LoadOptions options);
}
