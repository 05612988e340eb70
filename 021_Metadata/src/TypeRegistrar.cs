/// <summary>
/// Registers three key types with TypeMap, each paired with a second type, through a double-checked
/// lock so registration runs once per process; if InitSerialization throws, the flag stays false
/// and a later call retries.
/// </summary>
internal static class TypeRegistrar
{
    private static bool s_serializationIsInitialized;
    private static readonly object s_syncRoot = new object();

    public static bool IsInitialized()
    {
        return s_serializationIsInitialized;
    }

    public static void EnsureInitialized()
    {
        //Lazy single (one-time) initialization - executes on the first use
        if (!s_serializationIsInitialized)
        {
            lock (s_syncRoot)
            {
                // Rechecked under the lock so a thread that waited behind another thread's
                // initialization does not register again.
                if (!s_serializationIsInitialized)
                {
                    InitSerialization();
                }
                s_serializationIsInitialized = true;
            }
        }
    }

    private static void InitSerialization()
    {
        // Each pairing is skipped when the key type already has an entry, so registrations made
        // elsewhere are kept.
        if (!TypeMap.IsRegistered(typeof(BindingKey)))
            TypeMap.Register(typeof(BindingKey), typeof(AvailabilityCheck));
        if (!TypeMap.IsRegistered(typeof(ProxyKey)))
            TypeMap.Register(typeof(ProxyKey), typeof(ProxyValue));
        if (!TypeMap.IsRegistered(typeof(PackageStorage)))
            TypeMap.Register(typeof(PackageStorage), typeof(StreamSizeTracker));
    }
}
