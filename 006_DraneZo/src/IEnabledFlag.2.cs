/// <summary>
/// Reports whether something is enabled; one IContentParser.TryParse overload takes it as an input.
/// </summary>
internal interface IEnabledFlag
{
    bool IsEnabled();
}
