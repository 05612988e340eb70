/// <summary>
/// Grid info with an integer minimum and maximum bound.
/// </summary>
interface IBoundedRange : IGridInfo
{
    int GetMinimum();
    int GetMaximum();
}
