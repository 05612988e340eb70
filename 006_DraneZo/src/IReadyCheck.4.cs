/// <summary>
/// Single method that returns a bool readiness result.
/// </summary>
interface IReadyCheck
{
    bool IsReady();
}
