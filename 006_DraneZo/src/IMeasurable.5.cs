/// <summary>
/// Reports title, size, row, column and item counts, and whether a value lies within.
/// </summary>
internal interface IMeasurable
{
	string GetTitle();

	float GetWidth();

	float GetHeight();

	int GetColumnCount();

	int GetRowCount();

	int GetItemCount();

	bool IsWithin(double value);
}
