/// <summary>
/// Gives access to an IPriorityCollector of contents, and saves them either to a file path or to a
/// Stream.
/// </summary>
internal interface IContentSaver
{
    IPriorityCollector GetContents();
    void Save(string path);
    void Save(System.IO.Stream stream);
}
