/// <summary>
/// Four image kinds numbered 0 to 3, followed by Last at 4.
/// </summary>
internal enum ImageKind
{
	Default = 0,
	Picture = 1,
	Photo = 2,
	Graph = 3,
	Last = 4
}
