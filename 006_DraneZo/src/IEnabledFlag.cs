/// <summary>
/// Reports whether something is enabled.
/// </summary>
internal interface IEnabledFlag
{
	bool IsEnabled();
}
