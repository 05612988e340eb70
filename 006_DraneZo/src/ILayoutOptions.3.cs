/// <summary>
/// Extends IDurationSource with int and bool getter and setter methods.
/// </summary>
internal interface ILayoutOptions : IDurationSource
{
    int AddStamp();

    void SetDisplayRedaction(int value);

    bool ApplyGlobalSetting();

    void SetGlobalSettingState(bool value);
}
