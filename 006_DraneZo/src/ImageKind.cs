/// <summary>
/// Image categories from Default to Last, valued zero to four.
/// </summary>
internal enum ImageKind
{
Default = 0,
Picture = 1,
Photo = 2,
Graph = 3,
Last = 4,
}
