/*
 * Exposes a fixed set of sixteen argument handlers as its children, served from a PerThreadCache.
 * The registry cannot process a context itself and throws if asked to.
 */
using System;

[Serializable]
internal class ProviderRegistry4 : ArgumentHandler
{
    /// <summary>
    /// The cache's factory is the holder's CreateProviders, so every array the cache builds holds
    /// new handler instances.
    /// </summary>
    private static PerThreadCache<ArgumentHandler[]> providers = new PerThreadCache<ArgumentHandler[]>(new PerThreadCache<ArgumentHandler[]>.ValueFactory(DefaultProviderHolder.Instance.CreateProviders));

    public override ArgumentHandler[] GetChildren()
    {
        return providers.GetValue();
    }

    public override bool Process(ExecutionContext context)
    {
        // Always throws. The message ends with the runtime type, so a subclass that does not
        // override Process is named in the error.
        throw new Exception(StringDecoder2.GetString(1580233120) + GetType());
    }

    [Serializable]
    private sealed class DefaultProviderHolder
    {
        public static readonly DefaultProviderHolder Instance = new DefaultProviderHolder();

        /// <summary>
        /// Each call returns new instances in this fixed order.
        /// </summary>
        internal ArgumentHandler[] CreateProviders()
        {
            return new ArgumentHandler[]
            {
                new IntegerWriteHandler(),
                new StackOperation(),
                new ArrayBuildOp(),
                new TypeArraySerializer(),
                new PushValueOperation(),
                new NullRuleHandler(),
                new PairExchangeRecord(),
                new LookupOperator(),
                new MergeValueOperation(),
                new TypeBinder3(),
                new NullCheckOperation(),
                new ObjectSurrogate(),
                new EqualityOperator(),
                new AppendCommand(),
                new SliceOperator(),
                new ToggleAction()
            };
        }
    }
}
