/// <summary>
/// Gets and sets an int array as a whole.
/// </summary>
internal interface IIntArrayHolder
{
    int[] GetValues();

    void SetValues(int[] values);
}
