/// <summary>
/// Get and set pair for an opacity held as an int rather than a float.
/// </summary>
internal interface IIntegerSetting
{
    int GetOpacity();
    void SetOpacity(int opacity);
}
