/// <summary>
/// An integer value exposed through a getter and a setter pair.
/// </summary>
internal interface ICounter
{
    int GetValue();
    void SetValue(int value);
}
