/// <summary>
/// Image kinds numbered 0 to 4, with Default at 0 and Last at 4.
/// </summary>
internal enum ImageKind
{
	Default,
	Picture,
	Photo,
	Graph,
	Last
}
