/// <summary>
/// Stores a RangeValue in an entry chosen either by integer index or by string key.
/// </summary>
internal interface IEntrySetter
{
	void SetEntry(int index, RangeValue value);

	void SetEntry(string key, RangeValue value);
}
