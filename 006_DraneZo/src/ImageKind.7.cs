/// <summary>
/// Image categories from Default at 0 to Graph at 3, with Last at 4 after them.
/// </summary>
internal enum ImageKind
{
	Default = 0,
	Picture = 1,
	Photo = 2,
	Graph = 3,
	Last = 4
}
