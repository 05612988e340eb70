/// <summary>
/// Reports whether it is empty and finds jagged int arrays for a char sequence and two strings,
/// optionally with an int.
/// </summary>
internal interface ITableLookup {
bool IsEmpty();
int[][] Find(ICharSequence p0, string p1, string p2, int p3);
int[][] Find(ICharSequence p0, string p1, string p2);
}
