/// <summary>
/// Loads content of a given type and encoding from a stream or a string.
/// </summary>
internal interface IStreamLoader
{
    LoadResult Load(System.IO.Stream stream, string type, SourceEncoding encoding);

    LoadResult Load(string data, string type, SourceEncoding encoding);
}
