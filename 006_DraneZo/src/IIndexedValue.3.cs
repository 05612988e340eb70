/// <summary>
/// Mutable integer index paired with a read-only double value.
/// </summary>
internal interface IIndexedValue
{
    int GetIndex();
    void SetIndex(int index);
    double GetValue();
}
