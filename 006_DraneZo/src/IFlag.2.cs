/// <summary>
/// Reads and writes a single boolean value.
/// </summary>
internal interface IFlag
{
    bool GetValue();

    void SetValue(bool value);
}
