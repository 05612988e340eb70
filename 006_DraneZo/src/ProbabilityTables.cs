/// <summary>
/// Two 256-entry ushort arrays, low and high, allocated zeroed at construction.
/// </summary>
internal sealed class ProbabilityTables {
    internal ushort[] lowBytes = null;
    internal ushort[] highBytes = null;
    public ProbabilityTables() {
        lowBytes = new ushort[256];
        highBytes = new ushort[256];
    }
}
