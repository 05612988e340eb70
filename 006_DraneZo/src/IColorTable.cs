/// <summary>
/// Int-indexed table of doubles with a count, a capacity, membership, two boolean-returning setters
/// and PdfObject entries.
/// </summary>
internal interface IColorTable
{
	int GetCount();

	int GetCapacity();

	double GetValue(int index);

	bool TrySetValue(int index, double value);

	bool TryUpdate(int index, double value);

	bool Contains(int index);

	PdfObject[] GetEntries();
}
