/// <summary>
/// Single query reporting whether the implementer is enabled.
/// </summary>
internal interface IEnableable
{
	bool IsEnabled();
}
