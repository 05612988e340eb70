sealed partial class MemberNamesPrototype : BaseFieldMapping
{
    /// <summary>
    /// Mapping for StringBuilderSource objects that exposes a fixed set of methods and properties,
    /// plus one extra read-write property per named child. CollectNames adds those child properties
    /// before deferring to the base collection. InvokeMember answers one count query and child
    /// lookups by name prefix, falling back to the base for everything else. ParentType chains
    /// unmatched lookups to the ProxyObject mapping.
    /// </summary>
    static MemberNamesPrototype()
    {
        targetType = typeof(StringBuilderSource);
    }

    public override void
    InitializeMembers ()
    {
        {
            RegisterMethod(StringTable.Get(620727917));
            RegisterMethod(StringTable.Get(620727921));
            RegisterMethod(StringTable.Get(620727873));
            RegisterMethod(StringTable.Get(620727894));
            RegisterProperty(StringTable.Get(618905686), BindingKind.ReadWrite);
            RegisterProperty(StringTable.Get(618913659), BindingKind.ReadWrite);
            RegisterProperty(StringTable.Get(619361485), BindingKind.ReadWrite);
            RegisterProperty(StringTable.Get(618906092), BindingKind.ReadWrite);
            RegisterProperty(StringTable.Get(619613586), BindingKind.ReadWrite);
            RegisterProperty(StringTable.Get(618906484), BindingKind.ReadWrite);
            RegisterProperty(StringTable.Get(618907533), BindingKind.ReadWrite);
            RegisterProperty(StringTable.Get(618912829), BindingKind.ReadWrite);
            RegisterProperty(StringTable.Get(618912778), BindingKind.ReadWrite);
            RegisterProperty(StringTable.Get(618912773), BindingKind.ReadWrite);
            RegisterProperty(StringTable.Get(618912784), BindingKind.ReadWrite);
            RegisterProperty(StringTable.Get(618913259), BindingKind.ReadWrite);
            RegisterProperty(StringTable.Get(618929651), BindingKind.ReadWrite);
            RegisterProperty(StringTable.Get(618910474), BindingKind.ReadWrite);
            RegisterProperty(StringTable.Get(619378918), BindingKind.ReadWrite);
            RegisterProperty(StringTable.Get(619431210), BindingKind.ReadWrite);
            RegisterProperty(StringTable.Get(618910524), BindingKind.ReadWrite);
            RegisterProperty(StringTable.Get(619609248), BindingKind.ReadWrite);
            RegisterProperty(StringTable.Get(619614095), BindingKind.ReadWrite);
            RegisterProperty(StringTable.Get(619613483), BindingKind.ReadWrite);
            RegisterProperty(StringTable.Get(619613488), BindingKind.ReadWrite);
            // This last registration is the only read-only one in the list.
            RegisterProperty(StringTable.Get(619612363), BindingKind.ReadOnly);
        }
    }

    public override System.Type
    TargetType () =>
    targetType;

    override protected System.Type
    ParentType () =>
    ObjectPrototype2.ObjectType;

    override protected void
    CollectNames (ProxyObject source, System.Collections.Generic.Dictionary<string, bool> names)
    {
        foreach (ProxyObject child in source.GetChildren().GetItems())
        {
            // Children with a null or empty name get no property, since the resulting name would
            // be nothing but the prefix.
            if (string.IsNullOrEmpty(child.GetName()))
            {
                continue;
            }

            string name = string.Concat(StringTable.Get(619638248), child.GetName());
            // A name the source already has as its own member is left to that member and not
            // registered again.
            if (source.GetMembers().ContainsKey(name))
            {
                continue;
            }

            // The names dictionary is shared with the base collection, and checking it keeps a
            // repeated child name from being registered twice.
            if (names.ContainsKey(name) == false)
            {
                RegisterProperty(name, BindingKind.ReadWrite);
                names.Add(name, true);
            }
        }

        base.CollectNames(source, names);
    }

    override protected Attribute
    InvokeMember (string name, Attribute target, Attribute[] args)
    {
        StringBuilderSource source = (StringBuilderSource)target.GetTarget();
        if (name == StringTable.Get(620727726))
        {
            return FromNumber(source.GetCount());
        }

        if (name.StartsWith(StringTable.Get(620727742)))
        {
            // Everything after the first five characters is taken as the child name; the count is
            // fixed and not derived from the prefix string.
            string childName = name.Substring(5);
            ProxyObject child = source.FindChild(childName);

            // When no child has that name, the call falls through to the base member handling
            // below instead of returning a missing value.
            if (child != null)
            {
                return FromObject(child, child.GetType());
            }
        }

        return base.InvokeMember(name, target, args);
    }
}
