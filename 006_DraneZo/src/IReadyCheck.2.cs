/// <summary>
/// Reports through a single bool whether the implementer is ready.
/// </summary>
internal interface IReadyCheck
{
    bool IsReady();
}
