/// <summary>
/// Single bool query that reports whether the implementer is active.
/// </summary>
internal interface IActivatable
{
    bool IsActive();
}
