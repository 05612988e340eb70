/// <summary>
/// Reports whether a flag is set for a given page number.
/// </summary>
internal interface IFlagChecker
{
	bool IsSet(int pageNumber);
}
