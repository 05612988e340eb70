/// <summary>
/// Declares a single check for whether something is enabled.
/// </summary>
internal interface IToggle {
    bool IsEnabled();
}
