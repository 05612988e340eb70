/// <summary>
/// Single bool query that reports whether the implementer is ready.
/// </summary>
internal interface IReadiness
{
    bool IsReady();
}
