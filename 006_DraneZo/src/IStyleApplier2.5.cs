/// <summary>
/// Applies one niw style per call.
/// </summary>
internal interface IStyleApplier2 {
    void ApplyStyle(niw style);
}
