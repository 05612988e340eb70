/// <summary>
/// Three orders with Ascending as zero, so an unset SortOrder reads as Ascending.
/// </summary>
internal enum SortOrder
{
    Ascending = 0,
    Descending = 1,
    Unsorted = 2,
}
