/*
 * Provides a timed step that runs a request's loaded modules inside a dispatcher task with a
 * timeout, a variable store that keeps one name in dedicated fields before falling back to a
 * dictionary, and a set of class maps that tell their mapping base which member names a host type
 * exposes and reroute some member calls. It also has an image source that encodes another source
 * at a fixed size, and a converter that copies each one-byte pixel into three bytes. The step's
 * CreateSteps must run before OnEnd, because it creates the runner that OnEnd disposes and opens
 * the task that OnEnd ends.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Step that wraps the modules of one request in a dispatcher task bounded by the given timeout,
/// with optional tracing and profiling around the run.
/// </summary>
internal sealed class TimedOperationStep : StepBase
{
    // Variables
    private TimeSpan timeout;
    /// <summary>
    /// Created in CreateSteps and disposed in OnEnd, so it lives exactly as long as the step's run.
    /// </summary>
    private ScopeRunner runner;

    // Constructors
    internal TimedOperationStep(StepContext context, TimeSpan timeout) : base(context)
    {
        this.timeout = timeout;
    }

    // Methods
    internal override void OnBegin(StepEventArgs args)
    {
        // args.Begin comes first, so begin handling is under way before the trace Start event and
        // the profiler timer.
        args.Begin(GetEngine());
        // Tracing is looked up from the host context on every call rather than cached, so enabling
        // or disabling it between begin and end is seen.
        TraceSession session = ((HostContext)GetEngine().Context).GetService<TraceSession>();
        if (session.IsEnabled())
        {
            session.GetWriter().GetChannel().WithSource(string.Empty).Write(new TraceEvent(StringTable.Get(-1811323367), TraceCategory.Op, TraceEventKind.Start));
        }
        if (Profiler.Instance().IsEnabled())
        {
            Profiler.Instance().GetTimer().Start();
        }
    }

    /// <summary>
    /// Mirrors OnBegin in reverse. It writes the Stop trace event and stops the timer, ends args,
    /// releases the runner, cleans engine state and finally ends the dispatcher task opened in
    /// CreateSteps.
    /// </summary>
    internal override void OnEnd(StepEventArgs args)
    {
        TraceSession session = ((HostContext)GetEngine().Context).GetService<TraceSession>();
        if (session.IsEnabled())
        {
            // Uses the same trace event name as OnBegin, with the Stop kind, so the two events
            // form a matching pair.
            session.GetWriter().GetChannel().WithSource(string.Empty).Write(new TraceEvent(StringTable.Get(-1811323367), TraceCategory.Op, TraceEventKind.Stop));
        }
        if (Profiler.Instance().IsEnabled())
        {
            Profiler.Instance().GetTimer().Stop();
        }
        // args.End runs after the Stop event and timer, mirroring OnBegin, where args.Begin ran
        // before the Start event and timer.
        args.End();
        // The runner must exist here, which holds only if CreateSteps ran for this step.
        runner.Dispose();
        ((HostContext)GetEngine().Context).GetService<StateCleaner>().Clean(GetEngine());
        // Closes the task begun with the timeout in CreateSteps; the cleaner has already run, so
        // state is cleaned before the task ends.
        GetEngine().GetRuntime().TaskDispatcher.EndTask();
    }

    /// <summary>
    /// Opens the timed task, builds the request from the current node and creates the runner. It
    /// cleans engine state, loads the modules for the request and returns one StepWrapper per
    /// module, all under the given parent.
    /// </summary>
    internal override IEnumerable<StepItem> CreateSteps(StepEventArgs args, StepBase parent)
    {
        // The task starts before the request and modules are built, so loading itself falls under
        // the timeout.
        GetEngine().GetRuntime().TaskDispatcher.BeginTask(timeout);
        RunRequest request = RequestFactory.Create(args.GetNode(), GetEngine());
        runner = new ScopeRunner(GetEngine().GetRuntime(), request);
        ((HostContext)GetEngine().Context).GetService<StateCleaner>().Clean(GetEngine());
        // Modules load after the state clean, so they see cleaned engine state.
        ModuleDescriptor[] modules = ((HostContext)GetEngine().Context).GetService<ModuleLoader>().Load(GetEngine(), request);
        // The array has exactly one slot per module. With zero modules it is empty and no child
        // steps run.
        StepItem[] items = new StepItem[modules.Length];
        for (int index = 0; index < modules.Length; index++)
        {
            items[index] = new StepWrapper(modules[index], parent);
        }
        return items;
    }
}

/// <summary>
/// Maps ConfigRecord to a plain object base type and registers its exposed property names when
/// initialized.
/// </summary>
internal sealed class SettingsClassMap : ClassMapBase
{
    // Variables
    private static Type mappedType;

    // Constructors
    static SettingsClassMap()
    {
        mappedType = typeof(ConfigRecord);
    }

    // Methods
    public override void Initialize()
    {
        // Each AddMember registers one property name by its string-table key. The order here is
        // the order of registration.
        AddMember(StringTable.Get(-1811663435), MemberKind.Property);
        AddMember(StringTable.Get(-1811372186), MemberKind.Property);
        AddMember(StringTable.Get(-1811663450), MemberKind.Property);
        AddMember(StringTable.Get(-1811663476), MemberKind.Property);
        AddMember(StringTable.Get(-1811664311), MemberKind.Property);
        AddMember(StringTable.Get(-1811663361), MemberKind.Property);
        AddMember(StringTable.Get(-1811663384), MemberKind.Property);
        AddMember(StringTable.Get(-1811663394), MemberKind.Property);
        AddMember(StringTable.Get(-1811663421), MemberKind.Property);
        AddMember(StringTable.Get(-1811664340), MemberKind.Property);
        AddMember(StringTable.Get(-1811664354), MemberKind.Property);
        AddMember(StringTable.Get(-1811664380), MemberKind.Property);
        AddMember(StringTable.Get(-1811664269), MemberKind.Property);
        AddMember(StringTable.Get(-1811664194), MemberKind.Property);
        AddMember(StringTable.Get(-1811017376), MemberKind.Property);
        AddMember(StringTable.Get(-1810944154), MemberKind.Property);
        AddMember(StringTable.Get(-1811262331), MemberKind.Property);
        AddMember(StringTable.Get(-1811663489), MemberKind.Property);
        AddMember(StringTable.Get(-1811664285), MemberKind.Property);
    }

    /// <summary>
    /// The mapped type is set once in the static constructor and shared by all instances.
    /// </summary>
    public override Type GetMappedType()
    {
        return mappedType;
    }

    protected override Type GetBaseType()
    {
        return TypeRegistry.ObjectType;
    }
}

/// <summary>
/// Variable store with three places for entries: one name held in dedicated fields, a dictionary
/// created only when a second name arrives, and a separate entry for one reserved nine-character
/// name.
/// </summary>
internal sealed class ScopedVariableStore : VariableStoreBase
{
    // Variables
    private DictionaryStore<StoredEntry> entries;
    /// <summary>
    /// True while singleName/singleEntry hold a live entry. Remove clears it.
    /// </summary>
    private bool hasSingle;
    private string singleName;
    /// <summary>
    /// The most recently stored entry. Once the dictionary exists, this name is also present there.
    /// </summary>
    private StoredEntry singleEntry;
    /// <summary>
    /// Holds the reserved name's entry, which never goes into the dictionary. A null Value means
    /// the name is absent.
    /// </summary>
    private StoredEntry specialEntry;

    // Constructors
    public ScopedVariableStore(StoreOptions options) : base(options)
    {
        specialEntry = new StoredEntry();
    }

    // Methods
    private void Store(string name, StoredEntry entry)
    {
        // When a different name already occupies the single slot, it moves into the dictionary,
        // creating the dictionary on first need. Example: Store("a") then Store("b") leaves
        // entries {a, b} and the single slot on b.
        if (hasSingle && (singleName != name))
        {
            if (entries == null)
            {
                entries = new DictionaryStore<StoredEntry>();
            }
            entries.Add(singleName, singleEntry, AddMode.Replace);
        }
        hasSingle = true;
        singleName = name;
        singleEntry = entry;
        // Once the dictionary exists, every new name is written there as well as to the single
        // slot, so the dictionary remains a full index of stored names.
        if (entries != null)
        {
            entries.Add(name, entry, AddMode.Replace);
        }
    }

    /// <summary>
    /// Looks in order at the single slot, the reserved name, then the dictionary. The length test
    /// is a cheap filter before the string comparison against the reserved name.
    /// </summary>
    private StoredEntry Find(string name)
    {
        if (hasSingle && (singleName == name))
        {
            return singleEntry;
        }
        if (name.Length == 9 && (name == StringTable.Get(-1811636498)))
        {
            return specialEntry;
        }
        return entries.Get(name);
    }

    /// <summary>
    /// Reports the reserved name as present only while its entry holds a value. Other names count
    /// if they are in the single slot or the dictionary.
    /// </summary>
    private bool Contains(string name)
    {
        if (name.Length == 9 && (name == StringTable.Get(-1811636498)))
        {
            return ((object)specialEntry.Value != null);
        }
        if (hasSingle && (name == singleName))
        {
            return true;
        }
        return ((entries != null) && entries.ContainsKey(name));
    }

    /// <summary>
    /// Clears the single slot when it matches. Separately, the reserved name only loses its value,
    /// and any other name is removed from the dictionary if one exists.
    /// </summary>
    private void Remove(string name)
    {
        if (hasSingle && (name == singleName))
        {
            hasSingle = false;
            singleName = null;
            singleEntry = new StoredEntry();
        }
        if (name == StringTable.Get(-1811636498))
        {
            specialEntry.Value = null;
        }
        else
        {
            if (entries != null)
            {
                entries.Remove(name);
            }
        }
    }

    /// <summary>
    /// Checks only the single slot and the dictionary, not the reserved name. On a miss, entry is a
    /// fresh StoredEntry, or whatever TryGetValue leaves.
    /// </summary>
    private bool TryFind(string name, out StoredEntry entry)
    {
        entry = new StoredEntry();
        if (hasSingle && (singleName == name))
        {
            entry = singleEntry;
            return true;
        }
        return ((entries != null) && entries.TryGetValue(name, out entry));
    }

    public override bool HasVariable(string name)
    {
        return Contains(name);
    }

    /// <summary>
    /// Declares or overwrites a name with the caller's writable flag and true as the third
    /// constructor argument, going through Store so the single-slot and dictionary bookkeeping
    /// holds.
    /// </summary>
    public override void DeclareVariable(string name, VariableValue value, bool writable)
    {
        Store(name, new StoredEntry(value, writable, true));
    }

    /// <summary>
    /// Assigns only to writable entries. A read-only target is left unchanged and logs an error
    /// only when reportError is set.
    /// </summary>
    public override void SetVariable(string name, VariableValue value, bool reportError)
    {
        StoredEntry entry = Find(name);
        if (entry.Writable)
        {
            entry.Value = value;
        }
        else
        {
            if (reportError)
            {
                Logger.Error(Owner, StringTable.Get(-1811936725));
            }
        }
    }

    /// <summary>
    /// A non-writable entry whose value is still Uninitialized yields Undefined, with a warning
    /// when reportError is set. Every other entry returns its stored value as is.
    /// </summary>
    public override VariableValue GetVariable(string name, bool reportError)
    {
        StoredEntry entry = Find(name);
        if (!entry.Writable)
        {
            if (entry.Value.Kind == ValueKind.Uninitialized)
            {
                if (reportError)
                {
                    Logger.Warn(Owner, StringTable.Get(-1811936655));
                }
                return VariableValue.Undefined;
            }
        }
        return entry.Value;
    }

    /// <summary>
    /// A name whose entry has no value counts as already deleted and returns true. An entry with
    /// Deletable false returns false and stays.
    /// </summary>
    public override bool DeleteVariable(string name)
    {
        StoredEntry entry = Find(name);
        if ((object)entry.Value == null)
        {
            return true;
        }
        if (!entry.Deletable)
        {
            return false;
        }
        Remove(name);
        return true;
    }

    public override VariableValue GetDefaultValue()
    {
        return VariableValue.Undefined;
    }

    /// <summary>
    /// Sizes the array first: one slot for the single name, one for the reserved name if it has a
    /// value, plus the dictionary's count. Then it fills them in that order. With nothing stored it
    /// returns the shared empty array.
    /// </summary>
    public override string[] GetNames()
    {
        int count = hasSingle ? 1 : 0;
        if ((object)specialEntry.Value != null)
        {
            count++;
        }
        if (entries != null)
        {
            count += entries.Count();
        }
        int position;
        string[] names = (count > 0) ? new string[count] : EmptyArrays.Of<string>();
        position = 0;
        if (hasSingle)
        {
            names[position++] = singleName;
        }
        if ((object)specialEntry.Value != null)
        {
            names[position++] = StringTable.Get(-1811636498);
        }
        if (entries != null)
        {
            foreach (string text in entries.Keys())
            {
                names[position++] = text;
            }
        }
        return names;
    }

    /// <summary>
    /// Releases the plugin handle held by the reserved entry through the owner's plugins, then
    /// replaces the entry so the reserved name reads as absent.
    /// </summary>
    internal void Reset()
    {
        Owner.Plugins.Release((object)specialEntry.Value as PluginHandle);
        specialEntry = new StoredEntry();
    }

    /// <summary>
    /// Binds argument values to parameter names. After this, if the reserved entry still has no
    /// value, the plugin is stored there, so an explicit binding of that name wins.
    /// </summary>
    internal void BindArguments(ArgumentSpec spec, VariableValue[] values, PluginHandle plugin)
    {
        string[] names = spec.Names;
        // Fast path for an empty store with exactly one parameter whose name cannot be the
        // reserved nine-character name. The value goes straight into the single slot, bypassing
        // Store.
        if (((entries == null) && (!hasSingle && (names.Length == 1))) && (names[0].Length != 9))
        {
            // With no supplied values the lone parameter gets Undefined. Bound parameters are
            // created non-writable.
            StoredEntry entry = new StoredEntry(values.Length == 0 ? VariableValue.Undefined : values[0], false, true);
            hasSingle = true;
            singleName = names[0];
            singleEntry = entry;
        }
        else
        {
            BindNames(values, names);
        }
        if ((object)specialEntry.Value == null)
        {
            specialEntry = new StoredEntry((VariableValue)plugin, false, true);
        }
    }

    /// <summary>
    /// Pairs names with values by index, using Undefined for names past the end of values. For
    /// example, names [a, b, c] with values [1] give a=1 and b, c Undefined.
    /// </summary>
    private void BindNames(VariableValue[] values, string[] names)
    {
        int index;
        string text;
        VariableValue value;
        StoredEntry entry;
        // Computed once before the loop. On a store that started empty, every name takes the
        // create path, even one repeated within names.
        bool isEmpty = (entries == null) && !hasSingle;
        for (index = 0; index < names.Length; index++)
        {
            text = names[index];
            value = (index + 1 > values.Length) ? VariableValue.Undefined : values[index];
            StoredEntry existing;
            // A name not yet stored gets a new non-writable entry. The reserved name goes to
            // specialEntry and all others go through Store.
            if (isEmpty || !TryFind(text, out existing))
            {
                entry = new StoredEntry(value, false, true);
                if ((text.Length == 9) && (text == StringTable.Get(-1811636498)))
                {
                    specialEntry = entry;
                }
                else
                {
                    Store(text, entry);
                }
            }
            else
            {
                // A name already present is overwritten only if writable. Otherwise the old value
                // stays and an error is logged.
                if (existing.Writable)
                {
                    Find(text).Value = value;
                }
                else
                {
                    Logger.Error(Owner, StringTable.Get(-1811936725));
                }
            }
        }
    }

    /// <summary>
    /// Declares each group item's name, taken from its ConfigEntry tag, as a non-writable Undefined
    /// entry. Names already present are skipped, so their existing bindings and values are kept.
    /// </summary>
    internal void RegisterDeclared(List<ItemGroup> groups)
    {
        int count = groups.Count;
        for (int groupIndex = 0; groupIndex < count; groupIndex++)
        {
            ItemGroup group = groups[groupIndex];
            int itemCount = group.Items.Count;
            for (int itemIndex = 0; itemIndex < itemCount; itemIndex++)
            {
                string text = ((ConfigEntry)(object)group.Items[itemIndex].Tag).Name;
                if (!Contains(text))
                {
                    StoredEntry entry = new StoredEntry(VariableValue.Undefined, false, true);
                    Store(text, entry);
                }
            }
        }
    }
}

/// <summary>
/// Value map for ValueHolder with no registered members of its own. It adds one member at populate
/// time, only when the holder has a value.
/// </summary>
internal sealed class ValueClassMap : ValueMapBase
{
    // Variables
    private static Type mappedType;

    // Constructors
    static ValueClassMap()
    {
        mappedType = typeof(ValueHolder);
    }

    // Methods
    public override void Initialize()
    {
    }

    public override Type GetMappedType()
    {
        return mappedType;
    }

    protected override Type GetBaseType()
    {
        return TypeRegistry.ObjectType;
    }

    /// <summary>
    /// A null target returns at once, skipping base population. A non-null value is wrapped using
    /// its runtime type rather than the declared one, then base population runs.
    /// </summary>
    protected override void Populate(MapNode node)
    {
        ValueHolder holder = (ValueHolder)node.GetTarget();
        if (holder == null)
        {
            return;
        }
        if (holder.GetValue() != null)
        {
            SetMember(node, StringTable.Get(-1811658470), Wrap(holder.GetValue(), holder.GetValue().GetType()));
        }
        base.Populate(node);
    }
}

/// <summary>
/// Class map for ResourceTarget that rewrites two specific member names before the base dispatches
/// the call.
/// </summary>
internal sealed class NameSuffixClassMap : ClassMapBase
{
    // Variables
    private static Type mappedType;

    // Constructors
    static NameSuffixClassMap()
    {
        mappedType = typeof(ResourceTarget);
    }

    // Methods
    public override void Initialize()
    {
        AddMember(StringTable.Get(-1811032586), MemberKind.Property);
        AddMember(StringTable.Get(-1811659494), MemberKind.Property);
        AddMember(StringTable.Get(-1811659514), MemberKind.Property);
        AddMember(StringTable.Get(-1811663507), MemberKind.Property);
        AddMember(StringTable.Get(-1811262331), MemberKind.Property);
        AddMember(StringTable.Get(-1811663489), MemberKind.Property);
    }

    public override Type GetMappedType()
    {
        return mappedType;
    }

    protected override Type GetBaseType()
    {
        return TypeRegistry.ObjectType;
    }

    /// <summary>
    /// When the name equals either of two string-table names, a fixed suffix is appended, so both
    /// are dispatched under their suffixed form. All other names pass through unchanged.
    /// </summary>
    protected override MapNode InvokeMember(string name, MapNode target, MapNode[] args)
    {
        if (name == StringTable.Get(-1811829932) || name == StringTable.Get(-1811829948))
        {
            name += StringTable.Get(-1811829836);
        }
        return base.InvokeMember(name, target, args);
    }
}

/// <summary>
/// Maps DescriptorTarget to an object base and exposes one type-specific property besides the two
/// names every map here registers.
/// </summary>
internal sealed class ResourceClassMap : ClassMapBase
{
    // Variables
    private static Type mappedType;

    // Constructors
    static ResourceClassMap()
    {
        mappedType = typeof(DescriptorTarget);
    }

    // Methods
    public override void Initialize()
    {
        AddMember(StringTable.Get(-1811012238), MemberKind.Property);
        AddMember(StringTable.Get(-1811262331), MemberKind.Property);
        AddMember(StringTable.Get(-1811663489), MemberKind.Property);
    }

    public override Type GetMappedType()
    {
        return mappedType;
    }

    protected override Type GetBaseType()
    {
        return TypeRegistry.ObjectType;
    }
}

/// <summary>
/// Maps ArrayDescriptor to an object base with one type-specific property plus the two shared
/// names.
/// </summary>
internal sealed class ArrayClassMap : ClassMapBase
{
    // Variables
    private static Type mappedType;

    // Constructors
    static ArrayClassMap()
    {
        mappedType = typeof(ArrayDescriptor);
    }

    // Methods
    public override void Initialize()
    {
        AddMember(StringTable.Get(-1811213737), MemberKind.Property);
        AddMember(StringTable.Get(-1811262331), MemberKind.Property);
        AddMember(StringTable.Get(-1811663489), MemberKind.Property);
    }

    public override Type GetMappedType()
    {
        return mappedType;
    }

    protected override Type GetBaseType()
    {
        return TypeRegistry.ObjectType;
    }
}

/// <summary>
/// Class map for TextValue that handles text reads and writes itself and passes every other member
/// call to the base.
/// </summary>
internal sealed class TextClassMap : ClassMapBase
{
    // Variables
    private static Type mappedType;

    // Constructors
    static TextClassMap()
    {
        mappedType = typeof(TextValue);
    }

    // Methods
    public override void Initialize()
    {
        AddMember(StringTable.Get(-1811828748), MemberKind.Property);
        AddMember(StringTable.Get(-1811659929), MemberKind.Property);
        AddMember(StringTable.Get(-1811262331), MemberKind.Property);
        AddMember(StringTable.Get(-1811663489), MemberKind.Property);
        AddMember(StringTable.Get(-1810951358), MemberKind.Property);
    }

    public override Type GetMappedType()
    {
        return mappedType;
    }

    protected override Type GetBaseType()
    {
        return TypeRegistry.ObjectType;
    }

    /// <summary>
    /// Two names return the current text as a string. Two others replace the text with
    /// args[0].ToString() and return Undefined, so those calls need at least one argument.
    /// </summary>
    protected override MapNode InvokeMember(string name, MapNode target, MapNode[] args)
    {
        TextValue text = (TextValue)target.GetTarget();
        if (name == StringTable.Get(-1811828764) || name == StringTable.Get(-1811373232))
        {
            return WrapString(text.GetText());
        }
        if (name == StringTable.Get(-1811828784) || name == StringTable.Get(-1811373248))
        {
            text.SetText(args[0].ToString());
            return Undefined();
        }
        return base.InvokeMember(name, target, args);
    }
}

/// <summary>
/// Class map for ComponentType. It registers fixed names plus one method, adds a property per named
/// child at populate time, and resolves prefixed names to child properties.
/// </summary>
internal sealed class ComponentClassMap : ClassMapBase
{
    // Variables
    private static Type mappedType;

    // Constructors
    static ComponentClassMap()
    {
        mappedType = typeof(ComponentType);
    }

    // Methods
    public override void Initialize()
    {
        // AddName entries are registered separately from the AddMember properties and the single
        // Method member below.
        AddName(StringTable.Get(-1811829546));
        AddName(StringTable.Get(-1811829566));
        AddName(StringTable.Get(-1811829454));
        AddName(StringTable.Get(-1811829479));
        AddMember(StringTable.Get(-1811660128), MemberKind.Property);
        AddMember(StringTable.Get(-1811664600), MemberKind.Property);
        AddMember(StringTable.Get(-1811210338), MemberKind.Property);
        AddMember(StringTable.Get(-1811660066), MemberKind.Property);
        AddMember(StringTable.Get(-1810923860), MemberKind.Property);
        AddMember(StringTable.Get(-1811659450), MemberKind.Property);
        AddMember(StringTable.Get(-1811658470), MemberKind.Property);
        AddMember(StringTable.Get(-1811657118), MemberKind.Property);
        AddMember(StringTable.Get(-1811657135), MemberKind.Property);
        AddMember(StringTable.Get(-1811657142), MemberKind.Property);
        AddMember(StringTable.Get(-1811657025), MemberKind.Property);
        AddMember(StringTable.Get(-1811657040), MemberKind.Property);
        AddMember(StringTable.Get(-1811561347), MemberKind.Property);
        AddMember(StringTable.Get(-1811663507), MemberKind.Property);
        AddMember(StringTable.Get(-1811210256), MemberKind.Property);
        AddMember(StringTable.Get(-1811262331), MemberKind.Property);
        AddMember(StringTable.Get(-1811663489), MemberKind.Property);
        AddMember(StringTable.Get(-1810927349), MemberKind.Property);
        AddMember(StringTable.Get(-1810931638), MemberKind.Property);
        AddMember(StringTable.Get(-1810923801), MemberKind.Property);
        AddMember(StringTable.Get(-1810923822), MemberKind.Property);
        AddMember(StringTable.Get(-1810924161), MemberKind.Method);
    }

    public override Type GetMappedType()
    {
        return mappedType;
    }

    protected override Type GetBaseType()
    {
        return TypeRegistry.ObjectType;
    }

    /// <summary>
    /// For each child with a non-empty name, builds a prefixed member name and registers it as a
    /// property. Names the component already has as attributes are skipped, and the shared
    /// registered dictionary stops the same name being added twice.
    /// </summary>
    protected override void PopulateMembers(ComponentProperty component, Dictionary<string, bool> registered)
    {
        foreach (ComponentProperty child in component.GetChildren().GetAll())
        {
            if (string.IsNullOrEmpty(child.GetName()))
            {
                continue;
            }
            string memberName = string.Concat(StringTable.Get(-1810949537), child.GetName());
            if (component.GetAttributes().ContainsKey(memberName))
            {
                continue;
            }
            if (!registered.ContainsKey(memberName))
            {
                AddMember(memberName, MemberKind.Property);
                registered.Add(memberName, true);
            }
        }
        base.PopulateMembers(component, registered);
    }

    /// <summary>
    /// One specific name returns the component's wrapped value. A name with the child prefix looks
    /// up a child, and a name that matches no child falls through to the base.
    /// </summary>
    protected override MapNode InvokeMember(string name, MapNode target, MapNode[] args)
    {
        ComponentType component = (ComponentType)target.GetTarget();
        if (name == StringTable.Get(-1811829883))
        {
            return WrapValue(component.GetValue());
        }
        if (name.StartsWith(StringTable.Get(-1811829771)))
        {
            // Drops the first five characters of the name and uses the rest as the child name.
            string text = name.Substring(5);
            ComponentProperty child = component.FindChild(text);
            if (child != null)
            {
                return Wrap(child, child.GetType());
            }
        }
        return base.InvokeMember(name, target, args);
    }
}

/// <summary>
/// Image source that encodes another source at a fixed width and height and passes pixel writes and
/// area changes to that encoder.
/// </summary>
internal sealed class SizedImageSource : ImageSourceBase
{
    // Variables
    private int width;
    private int height;
    private ImageEncoder encoder;

    // Constructors
    internal SizedImageSource(ImageSourceBase source, int width, int height)
    {
        this.width = width;
        this.height = height;
        this.Load(source);
    }

    /// <summary>
    /// Builds a codec for the fixed size and this source's pixel format and encodes the source. The
    /// result becomes the encoder used for writes. If any step throws, whatever current last held
    /// is disposed and the exception rethrown.
    /// </summary>
    private void Load(ImageSourceBase source)
    {
        ImageEncoder current = null;
        try
        {
            ImageCodec codec = new ImageCodec(width, height, GetPixelFormat());
            current = codec;
            // current is reassigned to the encode result, so after this point a failure disposes
            // the result rather than the codec.
            current = codec.Encode(source);
            encoder = current;
            this.SetEncoder(encoder);
            if (source != null)
            {
                this.AttachContext(source);
            }
        }
        catch
        {
            IDisposable disposable = (object)current as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
            throw;
        }
    }

    public override int GetWidth()
    {
        return width;
    }

    public override int GetHeight()
    {
        return height;
    }

    /// <summary>
    /// Reports a fixed 32 bits per pixel, whatever the source's depth.
    /// </summary>
    public override int GetBitsPerPixel()
    {
        return 32;
    }

    protected override void SetPixels(PixelSpan span, int[] pixels)
    {
        encoder.WritePixels(span, pixels);
    }

    /// <summary>
    /// The encoder gets the new area before base handling, so it already matches when the base
    /// reacts.
    /// </summary>
    protected override void OnAreaChanged(PixelArea oldArea, PixelArea newArea)
    {
        this.encoder.SetArea(newArea);
        base.OnAreaChanged(oldArea, newArea);
    }

    private void AttachContext(ImageContext context)
    {
    }
}

/// <summary>
/// Converter that expands one-byte pixels into three identical bytes each, for example a row [10,
/// 20] becomes [10, 10, 10, 20, 20, 20].
/// </summary>
internal sealed class PixelExpander : PixelConverterBase
{
    /// <summary>
    /// For each of h rows, source bytes start at dx + SourceStride * row and destination bytes at
    /// row * dy + dx2. Each of w source bytes is written three times in a row, so a destination row
    /// needs 3 * w bytes.
    /// </summary>
    protected override void ConvertRows(byte[] src, int dx, int pitch, int w, int h, byte[] dst, int dx2, int dy)
    {
        {
            int destDX;
            for (int index2 = 0; index2 < h; index2++)
            {
                int rowIndex;
                byte byte0;
                int index = dx + SourceStride * index2;
                destDX = index2 * dy + dx2;
                for (rowIndex = 0; rowIndex < w; rowIndex++)
                {
                    int pos = rowIndex + index;
                    byte0 = src[pos];
                    dst[destDX++] = byte0;
                    dst[destDX++] = byte0;
                    dst[destDX++] = byte0;
                }
            }
        }
    }

    /// <summary>
    /// Reads from dst[0] starting at x and writes triples into p5 starting at pos. The columns run
    /// from the span's start to its end, and each row advances the read offset by yDst and the
    /// write offset by dy.
    /// </summary>
    protected override void ConvertRows(PixelSpan src, byte[][] dst, int x, int w, int pitch, int h, byte[] p5, int pos, int dy, int yDst)
    {
        int yPosDest, index;
        int pDX = x;
        int destDX = pos;
        for (int rowIndex = 0; rowIndex < h; rowIndex++)
        {
            // The write cursor restarts from the row's base offset, so the per-column writes never
            // carry over into the next row's offset.
            yPosDest = destDX;
            for (index = src.GetStart(); index < src.GetEnd(); index++)
            {
                byte pVal;
                int index2 = pDX + index;
                pVal = dst[0][index2];
                p5[yPosDest++] = pVal;
                p5[yPosDest++] = pVal;
                p5[yPosDest++] = pVal;
            }
            pDX += yDst;
            destDX += dy;
        }
    }
}

/// <summary>
/// Maps BinaryData to an object base with two type-specific properties plus the two shared names.
/// </summary>
internal sealed class BinaryClassMap : ClassMapBase
{
    // Variables
    private static Type mappedType;

    // Constructors
    static BinaryClassMap()
    {
        mappedType = typeof(BinaryData);
    }

    // Methods
    public override void Initialize()
    {
        AddMember(StringTable.Get(-1810930864), MemberKind.Property);
        AddMember(StringTable.Get(-1810901706), MemberKind.Property);
        AddMember(StringTable.Get(-1811262331), MemberKind.Property);
        AddMember(StringTable.Get(-1811663489), MemberKind.Property);
    }

    public override Type GetMappedType()
    {
        return mappedType;
    }

    protected override Type GetBaseType()
    {
        return TypeRegistry.ObjectType;
    }
}

/// <summary>
/// Maps CodecInfo to an object base, exposing only the two names every class map here registers.
/// </summary>
internal sealed class CodecClassMap : ClassMapBase
{
    // Variables
    private static Type mappedType;

    // Constructors
    static CodecClassMap()
    {
        mappedType = typeof(CodecInfo);
    }

    // Methods
    public override void Initialize()
    {
        AddMember(StringTable.Get(-1811262331), MemberKind.Property);
        AddMember(StringTable.Get(-1811663489), MemberKind.Property);
    }

    public override Type GetMappedType()
    {
        return mappedType;
    }

    protected override Type GetBaseType()
    {
        return TypeRegistry.ObjectType;
    }
}

/// <summary>
/// Maps ProfileData to an object base with one type-specific property plus the two shared names.
/// </summary>
internal sealed class ProfileClassMap : ClassMapBase
{
    // Variables
    private static Type mappedType;

    // Constructors
    static ProfileClassMap()
    {
        mappedType = typeof(ProfileData);
    }

    // Methods
    public override void Initialize()
    {
        AddMember(StringTable.Get(-1810944154), MemberKind.Property);
        AddMember(StringTable.Get(-1811262331), MemberKind.Property);
        AddMember(StringTable.Get(-1811663489), MemberKind.Property);
    }

    public override Type GetMappedType()
    {
        return mappedType;
    }

    protected override Type GetBaseType()
    {
        return TypeRegistry.ObjectType;
    }
}

/// <summary>
/// Class map for KeyValueEntry that handles text reads and writes itself and passes other calls to
/// the base.
/// </summary>
internal sealed class KeyValueClassMap : ClassMapBase
{
    // Variables
    private static Type mappedType;

    // Constructors
    static KeyValueClassMap()
    {
        mappedType = typeof(KeyValueEntry);
    }

    // Methods
    public override void Initialize()
    {
        // Many of these keys match ones registered by ComponentClassMap, so the two types expose a
        // largely shared set of property names.
        AddMember(StringTable.Get(-1811828748), MemberKind.Property);
        AddMember(StringTable.Get(-1811664600), MemberKind.Property);
        AddMember(StringTable.Get(-1811210338), MemberKind.Property);
        AddMember(StringTable.Get(-1810923860), MemberKind.Property);
        AddMember(StringTable.Get(-1811659450), MemberKind.Property);
        AddMember(StringTable.Get(-1811657118), MemberKind.Property);
        AddMember(StringTable.Get(-1811657135), MemberKind.Property);
        AddMember(StringTable.Get(-1811657142), MemberKind.Property);
        AddMember(StringTable.Get(-1811657025), MemberKind.Property);
        AddMember(StringTable.Get(-1811657040), MemberKind.Property);
        AddMember(StringTable.Get(-1811561347), MemberKind.Property);
        AddMember(StringTable.Get(-1811829659), MemberKind.Property);
        AddMember(StringTable.Get(-1811663507), MemberKind.Property);
        AddMember(StringTable.Get(-1811015412), MemberKind.Property);
        AddMember(StringTable.Get(-1811262331), MemberKind.Property);
        AddMember(StringTable.Get(-1811663489), MemberKind.Property);
        AddMember(StringTable.Get(-1810927349), MemberKind.Property);
        AddMember(StringTable.Get(-1810931638), MemberKind.Property);
        AddMember(StringTable.Get(-1810923801), MemberKind.Property);
        AddMember(StringTable.Get(-1810923822), MemberKind.Property);
        AddMember(StringTable.Get(-1811829659), MemberKind.Property);
    }

    public override Type GetMappedType()
    {
        return mappedType;
    }

    protected override Type GetBaseType()
    {
        return TypeRegistry.ObjectType;
    }

    /// <summary>
    /// Two names return the text, or a null node when the entry has no text. Two others set the
    /// text from args[0].ToString() and return Undefined.
    /// </summary>
    protected override MapNode InvokeMember(string name, MapNode target, MapNode[] args)
    {
        KeyValueEntry entry = (KeyValueEntry)target.GetTarget();
        if (name == StringTable.Get(-1811828764) || name == StringTable.Get(-1811829670))
        {
            if (entry.GetText() != null)
            {
                return WrapString(entry.GetText());
            }
            return Null();
        }
        if (name == StringTable.Get(-1811828784) || name == StringTable.Get(-1811829689))
        {
            entry.SetText(args[0].ToString());
            return Undefined();
        }
        return base.InvokeMember(name, target, args);
    }
}

/// <summary>
/// Maps DataRecord to an object base with three type-specific properties plus the two shared names.
/// </summary>
internal sealed class DataClassMap : ClassMapBase
{
    // Variables
    private static Type mappedType;

    // Constructors
    static DataClassMap()
    {
        mappedType = typeof(DataRecord);
    }

    // Methods
    public override void Initialize()
    {
        AddMember(StringTable.Get(-1811664735), MemberKind.Property);
        AddMember(StringTable.Get(-1811206591), MemberKind.Property);
        AddMember(StringTable.Get(-1811664746), MemberKind.Property);
        AddMember(StringTable.Get(-1811262331), MemberKind.Property);
        AddMember(StringTable.Get(-1811663489), MemberKind.Property);
    }

    public override Type GetMappedType()
    {
        return mappedType;
    }

    protected override Type GetBaseType()
    {
        return TypeRegistry.ObjectType;
    }
}
