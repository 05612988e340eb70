/// <summary>
/// Holds a read-write enabled flag and hne mode, plus a read-only tag object.
/// </summary>
internal interface IToggle3 {
    bool IsEnabled();
    void SetEnabled(bool enabled);
    hne GetMode();
    void SetMode(hne mode);
    object GetTag();
}
