/// <summary>
/// Single bool query that reports whether the implementer is available.
/// </summary>
internal interface IAvailability
{
    bool IsAvailable();
}
