/// <summary>
/// Exposes long and int arrays, three object values and an owner, along with a decimal scale and a
/// long total. Both can be set directly or through checked setters that take a flag.
/// </summary>
internal interface IValueSet
{
	long[] GetOffsets();

	long[] GetLengths();

	int[] GetIndices();

	long[] GetCounts();

	object GetFirstValue();

	object GetSecondValue();

	object GetThirdValue();

	long[] GetKeys();

	object GetOwner();

	void SetScale(decimal scale);

	void SetTotal(long total);

	void SetTotalChecked(long total, bool check);

	void SetScaleChecked(decimal scale, bool check);

	decimal GetScale();

	long GetTotal();
}
