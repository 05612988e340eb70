/// <summary>
/// Reports an integer index and a long offset for an item.
/// </summary>
internal interface IPositioned {
    int Index();
    long Offset();
}
