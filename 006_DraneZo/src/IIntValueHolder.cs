/// <summary>
/// A getter and setter pair for one int value.
/// </summary>
internal interface IIntValueHolder
{
    int GetIntValue();
    void SetIntValue(int value);
}
