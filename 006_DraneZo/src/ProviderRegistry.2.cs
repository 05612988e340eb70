/*
 * Serializable action holding default settings and a per-thread array of known action types.
 * Executing it directly always throws an exception that names its runtime type.
 */
using System;
using System.Runtime.Serialization;
using System.Threading;

[Serializable]
internal class ProviderRegistry : ActionBase2
{
    private bool initialized;
    /// <summary>
    /// Field initializers run for every constructor. The serialization constructor therefore still
    /// gets an empty settings section and enabled set to true, but not the defaults from
    /// InitializeSettings.
    /// </summary>
    internal ConfigSection settings = new ConfigSection(false);
    internal bool enabled = true;

    public ProviderRegistry()
    {
        if (!initialized)
        {
            InitializeSettings();
            initialized = true;
        }
    }

    public ProviderRegistry(SerializationInfo a, StreamingContext b)
    {
    }

    /// <summary>
    /// Each thread builds its own array of 23 fresh instances on its first access to Value. Later
    /// GetKnownTypes calls on that thread return the same array.
    /// </summary>
    private static ThreadLocal<ActionBase2[]> providers = new ThreadLocal<ActionBase2[]>(() => new ActionBase2[]
    {
            new SerializableMatcher(), new UnaryCommand(), new PairCommand(), new ReferenceWriter(), new DefaultReporter(),
            new RecordWriter2(), new TypeCollectionHelper(), new ExpressionCommand(), new IndexCommand(), new MethodCommand(),
            new TypeBinding(), new PathCommand(), new WrapCommand(), new ItemValidator(), new ClassNameSerializer(),
            new StringValueRule(), new NestedCommand(), new TypeNameSerializer(), new MatchCommand(), new CopyCommand(),
            new MergeCommand(), new AuxCommand(), new WildcardCommand()
        }
    );

    public override string GetName()
    {
        return StringTable5.Lookup(-845029794);
    }

    private void InitializeSettings()
    {
        // Stores three integer defaults, 1, 60 and 0, plus an entry holding an empty ValueList3.
        settings.SetInt(StringTable5.Lookup(-845029783), 1);
        settings.SetInt(StringTable5.Lookup(-845030308), 60);
        settings.SetInt(StringTable5.Lookup(-844952768), 0);
        settings.SetEntryByName(StringTable5.Lookup(-845029882), new ValueList3(new DocumentItem[0], false));
    }

    public override ActionBase2[] GetKnownTypes()
    {
        return providers.Value;
    }

    public override bool Execute(EvalStack a)
    {
        throw new Exception(StringTable5.Lookup(-845034711) + GetType());
    }

    [Serializable]
    private sealed class Holder
    {
        public static readonly Holder Instance = new Holder();
    }
}
