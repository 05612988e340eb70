/// <summary>
/// Opens a stream by name and reports readiness.
/// </summary>
internal interface IStreamOpener
{
    System.IO.Stream OpenStream(string name);
    bool IsReady();
}
