/// <summary>
/// Carries no state and does nothing beyond construction.
/// </summary>
internal sealed class Placeholder2 {
    public Placeholder2() {
    }
}
