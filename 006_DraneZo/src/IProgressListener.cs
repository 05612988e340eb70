/// <summary>
/// Extends LogBase with callbacks for IOException errors and integer progress reports.
/// </summary>
internal interface IProgressListener : LogBase
{
    void OnError(object sender, System.IO.IOException error);
    void OnProgress(object sender, int progress);
}
