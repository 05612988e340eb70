/// <summary>
/// Contract that reports whether something is enabled.
/// </summary>
internal interface IEnabledState
{
	bool IsEnabled();
}
