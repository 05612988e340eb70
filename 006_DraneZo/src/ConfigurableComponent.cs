using System;
using System.Runtime.Serialization;

[Serializable]
internal class ConfigurableComponent : ArgumentHandler
{
    private bool initialized = false;
    internal ConfigTable settings = new ConfigTable(false);
    internal bool isEnabled2 = true;

    /// <summary>
    /// The flag is always false here, so settings are always initialized in this constructor.
    /// </summary>
    public ConfigurableComponent()
    {
        if (!initialized)
        {
            InitializeSettings();
            initialized = true;
        }
    }

    /// <summary>
    /// The deserialization constructor skips InitializeSettings, so settings stay as the empty
    /// table from the field initializer.
    /// </summary>
    public ConfigurableComponent(SerializationInfo info, StreamingContext context)
    {
    }

    /// <summary>
    /// The child array is built once per thread and shared by all instances on that thread, so
    /// callers must not modify it.
    /// </summary>
    private static PerThreadCache<ArgumentHandler[]> childrenCache =
        new PerThreadCache<ArgumentHandler[]>(new PerThreadCache<ArgumentHandler[]>.ValueFactory(ChildrenHolder.Instance.BuildChildren));

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580235477);
    }

    private void InitializeSettings()
    {
        settings.SetEntry(StringDecoder2.GetString(1580235488), 1);
        settings.SetEntry(StringDecoder2.GetString(1580234967), 60);
        settings.SetEntry(StringDecoder2.GetString(1580380531), 0);
        settings.SetEntry(StringDecoder2.GetString(1580235405), (ProtocolMessage)new ArrayNode(new ProtocolMessage[0], false));
    }

    public override ArgumentHandler[] GetChildren()
    {
        return childrenCache.GetValue();
    }

    /// <summary>
    /// Always throws; this component exists only to group its children.
    /// </summary>
    public override bool Process(ExecutionContext context)
    {
        throw new Exception(StringDecoder2.GetString(1580233120) + GetType().ToString());
    }

    [Serializable]
    private sealed class ChildrenHolder
    {
        public static readonly ChildrenHolder Instance = new ChildrenHolder();

        internal ArgumentHandler[] BuildChildren()
        {
            // Order may matter for how children are looked up or matched, so append new entries
            // rather than reorder them.
            return new ArgumentHandler[]
            {
                new SerializableHandler(),
                new ResourceFilter(),
                new OperandPatternRule(),
                new AppendBundleStep(),
                new ResourceLookupHandler(),
                new MarkerRecord(),
                new SerializedTypeInfo(),
                new TitledNode(),
                new StoreOperation(),
                new ContentOperator(),
                new TypedCommandRule(),
                new ObjectPushOperation(),
                new DescriptorSerializable(),
                new ValueCodec2(),
                new LoadQueryOperator(),
                new StringSuffixHandler(),
                new RouteSurrogate(),
                new TypeListCommand(),
                new ConfigureRule(),
                new ItemSelectionHandler(),
                new ResourceStatusHandler(),
                new KnownTypesSurrogate(),
                new DoubleConvertOperation()
            };
        }
    }
}
