using System.IO;




/// <summary>
/// Uses the try pattern: it returns false when this handler does not take the given id.
/// </summary>
internal interface IStreamHandler
{
    bool TryHandle(int id, Stream stream);
}
