/// <summary>
/// Exposes a single yes/no state through IsSet.
/// </summary>
internal interface IFlag2
{
	bool IsSet();
}
