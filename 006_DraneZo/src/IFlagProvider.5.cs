/// <summary>
/// Reports one boolean state through IsSet.
/// </summary>
internal interface IFlagProvider
{
	bool IsSet();
}
