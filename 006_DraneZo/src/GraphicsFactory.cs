internal sealed partial class GraphicsFactory {
    private readonly object fontLock = new object();
    private GraphicsFactory() {
    }
    /// <summary>
    /// This is built once during type initialization. The private constructor keeps it the only
    /// instance, so fontLock acts as a process-wide lock.
    /// </summary>
    private static readonly GraphicsFactory instance = new GraphicsFactory();
    public static GraphicsFactory Instance() {
        return instance;
    }
}
