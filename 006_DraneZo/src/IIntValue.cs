/// <summary>
/// Gets and sets a single integer value.
/// </summary>
internal interface IIntValue
{
    int GetValue();
    void SetValue(int value);
}
