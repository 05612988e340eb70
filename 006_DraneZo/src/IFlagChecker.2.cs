/// <summary>
/// Answers a single yes-or-no question through IsSet.
/// </summary>
internal interface IFlagChecker
{
	bool IsSet();
}
