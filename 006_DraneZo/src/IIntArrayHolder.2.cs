/// <summary>
/// Get and set access to a single integer array.
/// </summary>
internal interface IIntArrayHolder
{
    int[] GetValues();
    void SetValues(int[] values);
}
