/// <summary>
/// Reports whether the implementer is ready.
/// </summary>
internal interface IReadinessCheck
{
    bool IsReady();
}
