/// <summary>
/// Conversion options holding an enabled flag and a visible flag, both readable and settable. The
/// one-argument constructor leaves visible false.
/// </summary>
internal sealed class ToggleState4 : ConversionOptions3 {
    private bool isEnabled;
    private bool isVisible;
    public ToggleState4(bool enabled) {
        isEnabled = enabled;
    }
    public ToggleState4(bool enabled, bool visible) : this(enabled) {
        isVisible = visible;
    }
    public bool GetIsEnabled() {
        return isEnabled;
    }
    public void SetIsEnabled(bool value) {
        isEnabled = value;
    }
    public bool GetIsVisible() {
        return isVisible;
    }
    public void SetIsVisible(bool value) {
        isVisible = value;
    }
}
