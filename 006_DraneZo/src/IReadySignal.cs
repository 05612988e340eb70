/// <summary>
/// Reports readiness as a boolean through IsReady.
/// </summary>
internal interface IReadySignal
{
    bool IsReady();
}
