/// <summary>
/// Reports three counts: total items, processed items and failed items.
/// </summary>
internal interface ICounters
{
	int GetTotal();

	int GetProcessed();

	int GetFailed();
}
