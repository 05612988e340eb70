/// <summary>
/// Declares a settable index and a settable count as separate values.
/// </summary>
internal interface ICounter3
{
    int GetIndex();
    void SetIndex(int index);
    int GetCount();
    void SetCount(int count);
}
