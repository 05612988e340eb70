/// <summary>
/// Contract that reports readiness through a single boolean method.
/// </summary>
internal interface IReadyState
{
    bool IsReady();
}
