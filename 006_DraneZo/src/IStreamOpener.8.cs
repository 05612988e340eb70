/// <summary>
/// Opens a Stream for a given path, and reports through Exists whether its target exists.
/// </summary>
internal interface IStreamOpener
{
    System.IO.Stream OpenStream(string path);
    bool Exists();
}
