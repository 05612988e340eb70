/// <summary>
/// Holds one instance, created when the type initializes, which GetInstance returns.
/// </summary>
internal sealed class GmiProvider : SingletonBase<gmi> {
    private static readonly GmiProvider instance = new GmiProvider();
    internal static GmiProvider GetInstance() {
        return instance;
    }
}
