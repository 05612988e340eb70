[System.Serializable]
internal class PluginRegistry : ArgumentHandler
{
    /// <summary>
    /// The order matters: element 0 is the default name and is handled specially in ResolveTarget.
    /// </summary>
    public static readonly string[] Names = new string[21]
    {
        StringDecoder2.GetString(1580727635),
        StringDecoder2.GetString(1580236174),
        StringDecoder2.GetString(1580233263),
        StringDecoder2.GetString(1581228919),
        StringDecoder2.GetString(1580571784),
        StringDecoder2.GetString(1581228805),
        StringDecoder2.GetString(1580292658),
        StringDecoder2.GetString(1580206002),
        StringDecoder2.GetString(1580231921),
        StringDecoder2.GetString(1581228830),
        StringDecoder2.GetString(1580221840),
        StringDecoder2.GetString(1581228847),
        StringDecoder2.GetString(1581228860),
        StringDecoder2.GetString(1581229004),
        StringDecoder2.GetString(1581229023),
        StringDecoder2.GetString(1581229032),
        StringDecoder2.GetString(1581229046),
        StringDecoder2.GetString(1581228931),
        StringDecoder2.GetString(1581228949),
        StringDecoder2.GetString(1580235308),
        StringDecoder2.GetString(1580221623)
    };

    public static readonly string DefaultName = Names[0];

    /// <summary>
    /// Each thread gets its own set of child handlers, built by the factory on first use.
    /// </summary>
    private static PerThreadCache<ArgumentHandler[]> plugins = new PerThreadCache<ArgumentHandler[]>(PluginRegistry.PluginFactory.Instance.CreatePlugins);

    public override ArgumentHandler[] GetChildren()
    {
        return plugins.GetValue();
    }

    public override bool Process(ExecutionContext context)
    {
        // This registry only routes to its children and is never meant to process an element
        // itself.
        throw new System.Exception(StringDecoder2.GetString(1580233120) + GetType());
    }

    /// <summary>
    /// Searches local, then shared, then system scope; restricted contexts never reach the system
    /// scope.
    /// </summary>
    protected internal virtual ConfigTable FindSymbol(ExecutionContext context, string name)
    {
        ConfigTable table = context.GetBindingTable().GetLocalScope().GetChildTable(name);
        if (table == null)
        {
            table = context.GetBindingTable().GetSharedScope().GetChildTable(name);
            if (table == null && !context.IsRestricted())
            {
                table = context.GetBindingTable().GetSystemScope().GetChildTable(name);
            }
        }

        return table;
    }

    /// <summary>
    /// Unrestricted lookups try the system scope before the shared one, the reverse of the order in
    /// FindSymbol.
    /// </summary>
    protected internal virtual ConfigTable LookupTable(ExecutionContext context, string name, bool restricted)
    {
        ConfigTable result;
        if (!restricted)
        {
            result = context.GetBindingTable().GetSystemScope().GetChildTable(name) ?? context.GetBindingTable().GetSharedScope().GetChildTable(name);
        }
        else
        {
            ConfigTable table = context.GetBindingTable().GetSharedScope().GetChildTable(name);
            result = table;
        }

        return result;
    }

    protected internal virtual bool IsKnownName(string name)
    {
        foreach (string text in Names)
        {
            // Matching is ordinal and case-sensitive; a null name never matches.
            if (text.Equals(name))
            {
                return true;
            }
        }

        return false;
    }

    protected internal virtual void Define(ExecutionContext context, ConfigTable table, StringLiteral key, ConformanceLevelBase level)
    {
        // The entry is stored only if the level accepts value 2; otherwise the table is left
        // unchanged.
        if (level.TrySetLevel(2))
        {
            table.SetEntry(key, level);
        }
    }

    protected internal static System.Text.RegularExpressions.Regex CreatePattern(TextSegment2 segment)
    {
        if (!segment.ToText().Equals(StringDecoder2.GetString(1580707054)))
        {
            // A mismatch is only reported as a warning, and the same fixed pattern is returned
            // either way.
            System.Console.Error.WriteLine(StringDecoder2.GetString(1581228965) + segment.ToText() + StringDecoder2.GetString(1581228986));
        }

        return new System.Text.RegularExpressions.Regex(StringDecoder2.GetString(1581228924));
    }

    protected internal virtual DescriptorBase3 ResolveTarget(ExecutionContext context, StringLiteral key, ProtocolMessage value)
    {
        // The default name with a string value resolves to a node; a null result means success,
        // with the resolved item pushed onto the context.
        if (key.GetText().Equals(DefaultName) && value is StringLiteral)
        {
            ConfigTable node = FontSubsetter4.GetOrCreateNode(context, (StringLiteral)value);
            if (node != null)
            {
                context.Push(node);

                return null;
            }

            return new DisplayNameSupplement();
        }

        ConfigTable table = LookupTable(context, key.GetText(), context.IsRestricted());
        if (table == null)
        {
            return new TypeTokenTwo();
        }

        ProtocolMessage entry = table.GetEntry(value);
        if (entry == null)
        {
            // In an unrestricted context, a miss is retried against the shared scope alone before
            // failing.
            if (!context.IsRestricted() && (table = LookupTable(context, key.GetText(), restricted: true)) == null)
            {
                return new DisplayNameSupplement();
            }

            entry = table.GetEntry(value);
            if (entry == null)
            {
                return new DisplayNameSupplement();
            }

            context.Push(entry);
        }
        else
        {
            context.Push(entry);
        }

        return null;
    }

    [System.Serializable]
    private sealed class PluginFactory
    {
        public static readonly PluginFactory Instance = new PluginFactory();

        /// <summary>
        /// Called once per thread by the cache, so each thread gets fresh handler instances.
        /// </summary>
        internal ArgumentHandler[] CreatePlugins()
        {
            return new ArgumentHandler[5]
            {
                new ReferenceHandler(),
                new DependencyRecord(),
                new BindingCommand(),
                new TypeCheckInstruction(),
                new RecordCommand()
            };
        }
    }
}
