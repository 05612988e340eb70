/// <summary>
/// Reports readiness through its single bool method, IsReady.
/// </summary>
internal interface IReadyCheck
{
    bool IsReady();
}
