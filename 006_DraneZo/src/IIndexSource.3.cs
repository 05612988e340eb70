/// <summary>
/// Supplies indexes both one after another through GetNextIndex and by position.
/// </summary>
internal interface IIndexSource
{
	int GetNextIndex();
	int GetIndexAt(int position);
}
