/// <summary>
/// Resettable source of a 64-bit count together with an ElementBase5 element.
/// </summary>
internal interface ICounterSource
{
	void Reset();

	long GetCount();

	ElementBase5 GetElement();
}
