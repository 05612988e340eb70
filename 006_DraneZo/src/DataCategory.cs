/// <summary>
/// Int-backed enum with five consecutive values, Category0 through Category4 as 0 to 4.
/// </summary>
internal enum DataCategory: int
{
	Category0 = 0,
	Category1 = 1,
	Category2 = 2,
	Category3 = 3,
	Category4 = 4,
}
