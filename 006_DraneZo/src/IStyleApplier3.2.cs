/// <summary>
/// Applies a kvk style object to the implementer.
/// </summary>
internal interface IStyleApplier3 {
    void ApplyStyle(kvk style);
}
