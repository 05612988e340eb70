/// <summary>
/// Image categories from zero: default, picture, photo, graph, and Last as the final member.
/// </summary>
internal enum ImageKind
{
	Default,
	Picture,
	Photo,
	Graph,
	Last
}
