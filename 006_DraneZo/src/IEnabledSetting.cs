/// <summary>
/// Holds a single boolean flag that is exposed through a getter and a setter.
/// </summary>
internal interface IEnabledSetting
{
    bool GetFlag();
    void SetFlag(bool value);
}
