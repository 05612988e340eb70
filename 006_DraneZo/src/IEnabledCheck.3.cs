/// <summary>
/// Single boolean query, IsEnabled, taking no arguments.
/// </summary>
internal interface IEnabledCheck
{
    bool IsEnabled();
}
