/// <summary>
/// Getter and setter pair for a single integer index.
/// </summary>
internal interface ICounter3
{
	int GetIndex();

	void SetIndex(int dpi);
}
