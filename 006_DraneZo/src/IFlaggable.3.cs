/// <summary>
/// Feature flag that can be switched on or off, queried and reset.
/// </summary>
internal interface IFlaggable : IFeatureFlag
{
    void SetEnabled(bool p0);
    bool IsEnabled();
    void Reset();
}
