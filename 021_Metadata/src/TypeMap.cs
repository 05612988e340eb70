using System;
using System.Collections;

/// <summary>
/// Process-wide registry that maps source types to implementations through one TypeRegistry.
/// </summary>
internal sealed class TypeMap
{
    private readonly TypeActivatorBase provider;

    /// <summary>
    /// volatile together with the double-checked lock in GetInstance means the instance is created
    /// once and later calls skip the lock.
    /// </summary>
    private static volatile TypeMap instance;

    private static readonly object syncRoot = new Object();

    private TypeMap()
    {
        this.provider = new TypeRegistry();
    }

    private static TypeMap GetInstance()
    {
        if (instance == null)
        {
            lock (syncRoot)
            {
                if (instance == null)
                {
                    instance = new TypeMap();
                    var mappings = GetSettings();
                    if (mappings != null)
                    {
                        foreach (DictionaryEntry item in mappings)
                        {
                            // Each settings pair is registered by the runtime types of its key and
                            // value objects.
                            instance.provider.Register(item.Key.GetType(), item.Value.GetType());
                        }
                    }
                }
            }
        }

        return instance;
    }

    public static void Register(Type sourceType, Type targetType)
    {
        GetInstance().provider.Register(sourceType, targetType);
    }

    public static void Unregister(Type sourceType, Type targetType)
    {
        GetInstance().provider.SetMapping(sourceType, targetType);
    }

    /// <summary>
    /// Checks whether any implementation is registered for the specified service type.
    /// </summary>
    /// <param name="sourceType">The source <see cref="Type"/> from which the composition is mapped.</param>
    public static bool IsRegistered(Type sourceType)
    {
        return GetInstance().provider.IsMappingRegistered(sourceType);
    }

    /// <summary>
    /// Gets a service object of the specified type.
    /// </summary>
    /// <param name="sourceType">The source <see cref="Type"/> from which the composition is mapped.</param>
    /// <typeparam name="T">The type of the service instance to get.</typeparam>
    /// <returns>A service object of the specified type.</returns>
    public static T GetService<T>(Type sourceType)
    {
        // The service is cast to T, so a service of another type throws InvalidCastException.
        return (T)GetInstance().provider.GetService(sourceType);
    }

    /// <summary>
    /// This always returns an empty table, so no mappings are preloaded.
    /// </summary>
    private static Hashtable GetSettings()
    {
        return new Hashtable();
    }
}
