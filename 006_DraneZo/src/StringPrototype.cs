sealed partial class StringPrototype : BaseFieldMapping
{
    /// <summary>
    /// Mapping for TextSource objects: the static constructor fixes the target type,
    /// InitializeMembers registers read-write properties by table key, and ParentType chains
    /// lookups to the ProxyObject mapping. InvokeMember handles two pairs of alternative names, one
    /// pair reading the text and one pair writing it, and passes every other name on to the base
    /// handling.
    /// </summary>
    static StringPrototype()
    {
        stringType = typeof(TextSource);
    }

    /// <summary>
    /// Several of these keys are the same ones that MemberNamesPrototype and BooleanPrototype
    /// register.
    /// </summary>
    public override void
    InitializeMembers ()
    {
        {
            RegisterProperty(StringTable.Get(620724619), BindingKind.ReadWrite);
            RegisterProperty(StringTable.Get(619255576), BindingKind.ReadWrite);
            RegisterProperty(StringTable.Get(619367260), BindingKind.ReadWrite);
            RegisterProperty(StringTable.Get(618913659), BindingKind.ReadWrite);
            RegisterProperty(StringTable.Get(619369501), BindingKind.ReadWrite);
            RegisterProperty(StringTable.Get(619369065), BindingKind.ReadWrite);
            RegisterProperty(StringTable.Get(619361485), BindingKind.ReadWrite);
            RegisterProperty(StringTable.Get(619062130), BindingKind.ReadWrite);
            RegisterProperty(StringTable.Get(619613586), BindingKind.ReadWrite);
            RegisterProperty(StringTable.Get(618906484), BindingKind.ReadWrite);
            RegisterProperty(StringTable.Get(618907533), BindingKind.ReadWrite);
            RegisterProperty(StringTable.Get(618907459), BindingKind.ReadWrite);
            RegisterProperty(StringTable.Get(620728015), BindingKind.ReadWrite);
            RegisterProperty(StringTable.Get(618912778), BindingKind.ReadWrite);
            RegisterProperty(StringTable.Get(618912773), BindingKind.ReadWrite);
            RegisterProperty(StringTable.Get(618912784), BindingKind.ReadWrite);
            RegisterProperty(StringTable.Get(618913259), BindingKind.ReadWrite);
            RegisterProperty(StringTable.Get(618929651), BindingKind.ReadWrite);
            RegisterProperty(StringTable.Get(620724506), BindingKind.ReadWrite);
            RegisterProperty(StringTable.Get(618910474), BindingKind.ReadWrite);
            RegisterProperty(StringTable.Get(618867397), BindingKind.ReadWrite);
            RegisterProperty(StringTable.Get(619431210), BindingKind.ReadWrite);
            RegisterProperty(StringTable.Get(618910524), BindingKind.ReadWrite);
            RegisterProperty(StringTable.Get(620728022), BindingKind.ReadWrite);
            RegisterProperty(StringTable.Get(619609248), BindingKind.ReadWrite);
            RegisterProperty(StringTable.Get(619614095), BindingKind.ReadWrite);
            RegisterProperty(StringTable.Get(619613483), BindingKind.ReadWrite);
            RegisterProperty(StringTable.Get(619613488), BindingKind.ReadWrite);
            RegisterProperty(StringTable.Get(620724506), BindingKind.ReadWrite);
        }
    }

    public override System.Type
    TargetType () =>
    stringType;

    override protected System.Type
    ParentType () =>
    ObjectPrototype2.ObjectType;

    override protected Attribute
    InvokeMember (string name, Attribute target, Attribute[] args)
    {
        // The cast requires the wrapped target to be a TextSource; any other type makes it throw
        // InvalidCastException.
        TextSource source = (TextSource)target.GetTarget();
        // Either of the two names reads the text; a null text comes back as a null value, not as
        // an empty string.
        if (name == StringTable.Get(620724635) || name == StringTable.Get(620728041))
        {
            if (source.GetText() != null) return FromString(source.GetText());
            return CreateNull();
        }

        // Either of these names writes the text from the first argument's string form and yields
        // undefined; args must hold at least one element, because args[0] is read without a length
        // check.
        if (name == StringTable.Get(620724591) || name == StringTable.Get(620728060))
        {
            source.SetText(args[0].ToString());
            return Undefined();
        }

        return base.InvokeMember(name, target, args);
    }
}
