/// <summary>
/// Holds an int array through a getter and a setter.
/// </summary>
internal interface IIntArrayHolder {
    int[] GetValues();
    void SetValues(int[] values);
}
