/// <summary>
/// Reports a single boolean state to callers through IsEnabled.
/// </summary>
internal interface IHasFlag
{
    bool IsEnabled();
}
