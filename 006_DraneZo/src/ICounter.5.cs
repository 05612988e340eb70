/// <summary>
/// Holds one integer value that can be read and replaced.
/// </summary>
internal interface ICounter
{
    int GetValue();
    void SetValue(int value);
}
