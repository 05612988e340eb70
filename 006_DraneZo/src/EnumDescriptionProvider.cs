/// <summary>
/// Maps an enum type to the provider that describes its values, using a table that holds resolvers
/// for AccessorKind and BinaryOperator only. GetDescriptor throws InvalidOperationException for any
/// other type. The table is ThreadStatic, so each thread builds its own copy lazily on first use,
/// under a shared lock with a second null check.
/// </summary>
internal abstract class EnumDescriptionProvider
{
    [System.ThreadStatic]
    private static System.Collections.Generic.Dictionary<System.Type, EnumDescriptionProvider> descriptors;

    public abstract string GetDescription(System.Enum value);

    private static object syncRoot = new object();

    public static EnumDescriptionProvider GetDescriptor(System.Type enumType)
    {
        if (GetDescriptors().ContainsKey(enumType))
            return GetDescriptors()[enumType];

        throw new System.InvalidOperationException();
    }

    private static System.Collections.Generic.Dictionary<System.Type, EnumDescriptionProvider> GetDescriptors()
    {
        if (descriptors == null)
        {
            var lockObject = syncRoot;
            bool gotLock = false;

            try
            {
                System.Threading.Monitor.Enter(lockObject, ref gotLock);

                if (descriptors == null)
                {
                    descriptors = new System.Collections.Generic.Dictionary<System.Type, EnumDescriptionProvider>
                    {
                        { typeof(AccessorKind), new AccessorNameResolver() },
                        { typeof(BinaryOperator), new OperatorNameResolver() },
                    };
                }
            }
            finally
            {
                // Exit runs only when Enter actually took the lock, so a failure inside Enter
                // never releases a lock that was not held.
                if (gotLock)
                    System.Threading.Monitor.Exit(lockObject);
            }
        }

        return descriptors;
    }
}
