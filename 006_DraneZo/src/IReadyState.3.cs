/// <summary>
/// Reports readiness as a single flag.
/// </summary>
internal interface IReadyState
{
    bool IsReady();
}
