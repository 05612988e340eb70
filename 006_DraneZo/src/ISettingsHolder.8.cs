/// <summary>
/// Controller provider whose ISizeInfo settings can be read and replaced.
/// </summary>
internal interface ISettingsHolder : IControllerProvider
{
    ISizeInfo GetSettings();
    void SetSettings(ISizeInfo settings);
}
