/// <summary>
/// Declares a single call that applies this object to an ApplyTarget.
/// </summary>
internal interface IApplier {
    void Apply(ApplyTarget target);
}
