/// <summary>
/// Image categories numbered 0 to 4, with Last holding the highest value.
/// </summary>
internal enum ImageKind
{
	Default = 0,
	Picture = 1,
	Photo = 2,
	Graph = 3,
	Last = 4
}
