/// <summary>
/// Declares a single parameterless bool query named IsEnabled.
/// </summary>
internal interface IEnabledCheck
{
    bool IsEnabled();
}
