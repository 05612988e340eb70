/// <summary>
/// Five kinds numbered 0 to 4, so Default is the default value and Last is 4.
/// </summary>
internal enum ImageKind
{
    Default,
    Picture,
    Photo,
    Graph,
    Last
}
