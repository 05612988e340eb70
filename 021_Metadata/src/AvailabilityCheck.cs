/// <summary>
/// Reports availability by delegating to a static helper and holds no state.
/// </summary>
internal sealed class AvailabilityCheck : BindingKey {
    public bool IsAvailable() {
        return LicenseHelper.dcx();
    }
}
