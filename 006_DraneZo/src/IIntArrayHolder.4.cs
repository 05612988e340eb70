/// <summary>
/// Getter and setter pair for an int array.
/// </summary>
internal interface IIntArrayHolder
{
    int[] GetValues();

    void SetValues(int[] p0);
}
