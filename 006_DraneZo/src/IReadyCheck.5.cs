/// <summary>
/// Single boolean readiness query.
/// </summary>
internal interface IReadyCheck
{
    bool IsReady();
}
