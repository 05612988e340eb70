/// <summary>
/// Contract with a settable int level and a separate read-only value returned as a double.
/// </summary>
internal interface IIntValue
{
    int GetLevel();

    void SetLevel(int p0);

    double GetValue();
}
