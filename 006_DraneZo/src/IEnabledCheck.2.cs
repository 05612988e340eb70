/// <summary>
/// Single query that reports, as a bool, whether something is enabled.
/// </summary>
internal interface IEnabledCheck
{
    bool IsEnabled();
}
