/// <summary>
/// Reports size, dimension, fixedness, rank and a settable extent, with size and extent overloads
/// that take an hix.
/// </summary>
internal interface IDimensional
{
    double GetSize();
    double GetSize(hix p0);
    int GetDimension();
    bool IsFixed();
    int GetExtent();
    int GetExtent(hix p0);
    void SetExtent(int p0);
    int GetRank();
}
