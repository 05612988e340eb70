/// <summary>
/// Resettable counter that reports a long count and gives access to a FontNameParser.
/// </summary>
internal interface ICounterSource
{
	void Reset();

	long GetCount();

	FontNameParser GetParser();
}
