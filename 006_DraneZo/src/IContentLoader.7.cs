/// <summary>
/// Loads content from a Stream or a path string, and returns content as a string.
/// </summary>
internal interface IContentLoader
{
    string GetContent();
    void Load(System.IO.Stream stream);
    void Load(string path);
}
