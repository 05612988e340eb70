/// <summary>
/// Writer that has a name and writes either to a stream the caller supplies or to a file path.
/// </summary>
internal interface IDocumentWriter4
{
    string GetName();
    void Write(System.IO.Stream stream);
    void Write(string path);
}
