/// <summary>
/// Reports whether a single flag is set.
/// </summary>
internal interface IFlagCheck
{
	bool IsSet();
}
