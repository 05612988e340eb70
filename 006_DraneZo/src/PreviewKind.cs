/// <summary>
/// Lists preview kinds with explicit values from 0 to 4, where Last is 4.
/// </summary>
internal enum PreviewKind
{
	Default = 0,
	Picture = 1,
	Photo = 2,
	Graph = 3,
	Last = 4
}
