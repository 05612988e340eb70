/// <summary>
/// Image roles numbered 0 to 4, with Last as the highest value.
/// </summary>
internal enum ImageRole : int
{
    Default = 0,
    Picture = 1,
    Photo = 2,
    Graph = 3,
    Last = 4,
}
