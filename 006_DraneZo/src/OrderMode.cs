/// <summary>
/// Ordering choice of default, ascending, descending or random, numbered 0 to 3.
/// </summary>
internal enum OrderMode : int
{
    Default = 0,
    Ascending = 1,
    Descending = 2,
    Random = 3,
}
