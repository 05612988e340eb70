/// <summary>
/// Emphasis as an int count; No is 0 and is therefore the default, then Single 1 and Double 2.
/// </summary>
internal enum EmphasisLevel : int
{
    No = 0,
    Single = 1,
    Double = 2,
}
