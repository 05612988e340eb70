/// <summary>
/// Single boolean readiness query.
/// </summary>
interface IReadyCheck
{
    
    bool IsReady();
}
