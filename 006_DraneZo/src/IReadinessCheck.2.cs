/// <summary>
/// Reports whether something is ready.
/// </summary>
internal interface IReadinessCheck
{
    bool IsReady();
}
