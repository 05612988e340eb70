/// <summary>
/// Hands out ILInterpreter instances that share one lazily created OpcodeSet. It also opens a
/// per-thread stream from an embedded manifest resource through ResourceDecryptor, using a fixed
/// byte key and a decoded key string.
/// </summary>
internal static class ResourceLoader2
{
    private static readonly byte[] streamKey = System.Text.Encoding.ASCII.GetBytes("RESOURCE_KEY_PLACEHOLDER");
    private static OpcodeSet opcodes;
    /// <summary>
    /// Each thread opens and caches its own stream; later calls on the same thread get that same
    /// instance, so its position carries over between callers.
    /// </summary>
    [System.ThreadStatic]
    private static System.IO.Stream resourceStream;
    /// <summary>
    /// The lock covers the lazy creation, so concurrent callers share one OpcodeSet, while every
    /// call returns a new interpreter.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public static ILInterpreter GetContext()
    {
        if (opcodes == null)
        {
            opcodes = new OpcodeSet();
        }
        return new ILInterpreter(opcodes);
    }
    public static string GetResourceKey()
    {
        return StringDecoder.GetString(1905221930);
    }
    public static System.IO.Stream GetResourceStream()
    {
        if (resourceStream == null)
        {
            resourceStream = ResourceDecryptor.Open(typeof(ResourceLoader2).Assembly.GetManifestResourceStream("728da85c82f44c353e8872840f545874"), streamKey, GetResourceKey());
        }
        return resourceStream;
    }
}
