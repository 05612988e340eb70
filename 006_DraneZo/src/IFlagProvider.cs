/// <summary>
/// Single boolean query, IsEnabled, taking no arguments.
/// </summary>
internal interface IFlagProvider
{
	bool IsEnabled();
}
