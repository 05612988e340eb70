/// <summary>
/// Gets and sets a single int value.
/// </summary>
internal interface IIntProperty
{
    int GetValue();
    void SetValue(int value);
}
