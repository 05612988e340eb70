/// <summary>
/// Contract that exposes a length, count, order and index, some of them within a region.
/// </summary>
internal interface IMeasurement
{
	double GetLength();

	double GetLengthIn(Region region);

	int GetCount();

	bool IsEmpty();

	int GetIndex();

	int GetIndexIn(Region region);

	void SetIndex(int index);

	int GetOrder();
}
