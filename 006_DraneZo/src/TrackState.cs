/// <summary>
/// Holds two indexes, active and enabled flags, and a VisibilityState behind plain accessors.
/// </summary>
internal sealed class TrackState {
    private int primaryIndex;
    private int secondaryIndex;
    private bool isActive;
    /// <summary>
    /// Enabled starts true, while isActive and both indexes start at their defaults of false and
    /// zero.
    /// </summary>
    private bool isEnabled = true;
    private VisibilityState history = new VisibilityState();

    public TrackState() {
    }

    public int GetPrimaryIndex() {
        return primaryIndex;
    }

    public void SetPrimaryIndex(int a) {
        primaryIndex = a;
    }

    public int GetSecondaryIndex() {
        return secondaryIndex;
    }

    public void SetSecondaryIndex(int a) {
        secondaryIndex = a;
    }

    public bool GetIsActive() {
        return isActive;
    }

    public void SetIsActive(bool a) {
        isActive = a;
    }

    public bool GetIsEnabled() {
        return isEnabled;
    }

    public void SetIsEnabled(bool a) {
        isEnabled = a;
    }

    /// <summary>
    /// Always returns the same instance created with the object; there is no setter, so callers
    /// change it in place.
    /// </summary>
    public VisibilityState GetHistory() {
        return history;
    }
}
