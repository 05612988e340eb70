/// <summary>
/// Image categories valued from Default = 0 to Last = 4.
/// </summary>
internal enum ImageKind
{
    Default,
    Picture,
    Photo,
    Graph,
    Last
}
