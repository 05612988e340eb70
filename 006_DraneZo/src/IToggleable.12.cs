/// <summary>
/// Enabled flag exposed through a getter and setter pair.
/// </summary>
internal interface IToggleable {
    bool IsEnabled();
    void SetEnabled(bool value);
}
