/// <summary>
/// Named item that saves itself to a stream or to a file path.
/// </summary>
internal interface IStreamable
{
    string GetName();
    void Save(System.IO.Stream s);
    void Save(string toFile);
}
