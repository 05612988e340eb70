/// <summary>
/// Reports an rpu state and switches enablement either directly or through a boolean.
/// </summary>
internal interface IStateToggle {
    rpu GetState();
    void Enable();
    void Disable();
    void SetEnabled(bool enabled);
}
