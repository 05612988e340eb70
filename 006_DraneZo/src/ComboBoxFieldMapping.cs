/*
 * Binds host .NET types to script-visible members. Each mapping class stores a CLR Type in a
 * static field from its static constructor and returns it from GetTargetType. It also returns a
 * parent type from GetBaseType and declares member names and arities in RegisterProperties.
 * FieldBindingDescriptor builds a fixed set of hidden properties and symbol-keyed members for a
 * field target, and each native function first turns its receiver into an ElementNode through
 * GetElement. WcfSchemaDescriptor also adds one member per named child record and sends prefixed
 * method names to record lookups.
 */
using System;
using DraneZo.Forms;

internal sealed partial class ComboBoxFieldMapping : FieldTypeMappingBase
{
    /// <summary>
    /// The static constructor runs before any member of the class is used, so comboBoxFieldType and
    /// baseFieldType are set before GetTargetType or GetBaseType can read them.
    /// </summary>
    static ComboBoxFieldMapping()
    {
        comboBoxFieldType = typeof(DraneZo.Forms.ComboBoxField);
        baseFieldType = typeof(DraneZo.Forms.Field);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override global::System.Type GetTargetType()
    {
        return comboBoxFieldType;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override global::System.Type GetBaseType()
    {
        return baseFieldType;
    }
}

internal sealed partial class XvzTypeMapping : BaseMemberBinder
{
    /// <summary>
    /// Caches typeof(SchemaType) for GetTargetType to return.
    /// </summary>
    static XvzTypeMapping()
    {
        xvzType = typeof(SchemaType);
    }

    /// <summary>
    /// Registers two members that accept any number of arguments. JtvTypeMapping, GeiTypeMapping
    /// and WcfSchemaDescriptor register the same two lookups as well.
    /// </summary>
    public override void RegisterProperties()
    {
        AddMember(StringTable.Lookup(-1427503291), Arity.Any);
        AddMember(StringTable.Lookup(-1427998415), Arity.Any);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override global::System.Type GetTargetType()
    {
        return xvzType;
    }

    /// <summary>
    /// Unlike ComboBoxFieldMapping, this mapping points its base at the shared root object type
    /// rather than at a field type of its own.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    protected override global::System.Type GetBaseType()
    {
        return RootObjectBinder.ObjectType;
    }
}

internal sealed partial class FieldBindingDescriptor : BaseBinding
{
    /// <summary>
    /// The function table is kept as sourceModel, and the target becomes targetType, which
    /// CreateDescriptors exposes as a hidden writable property.
    /// </summary>
    internal FieldBindingDescriptor(BindingContext context, Scope scope, FieldTarget target, FunctionTable functions) : base(context, scope)
    {
        sourceModel = functions;
        targetType = target;
    }

    protected sealed override void CreateDescriptors()
    {
        // The capacity of 5 matches the five string-keyed entries assigned below before
        // SetProperties is called.
        DescriptorSet descriptors = new DescriptorSet(5, false);
        descriptors[(PropertyKey)StringTable.Lookup(-1427151684)] = new Binding(CoreNames.ClassName, ValueFlags.Hidden);
        descriptors[(PropertyKey)StringTable.Lookup(-1427970319)] = new Binding(targetType, ValueFlags.HiddenWritable);
        // A computed property whose native getter takes no declared arguments and yields the Value
        // of the receiver's element. ScriptValue.Undefined is passed as its second argument.
        descriptors[(PropertyKey)StringTable.Lookup(-1427144143)] = new ComputedBinding(new NativeFunction(GetContext(), StringTable.Lookup(-1427144143), new System.Func<ScriptValue, ScriptValue[], ScriptValue>((ScriptValue self, ScriptValue[] args) => GetElement(self).Value), 0, ValueFlags.Hidden), ScriptValue.Undefined, ValueFlags.Hidden);
        // A hidden writable method that returns the element's ToString result wrapped in a
        // Descriptor.
        descriptors[(PropertyKey)StringTable.Lookup(-1427968981)] = new Binding(new NativeFunction(GetContext(), StringTable.Lookup(-1427968981), new System.Func<ScriptValue, ScriptValue[], ScriptValue>(GetElementString), 0, ValueFlags.Hidden), ValueFlags.HiddenWritable);
        // Returns the unwrapped element itself, not its Value as the computed property above does.
        descriptors[(PropertyKey)StringTable.Lookup(-1427968377)] = new Binding(new NativeFunction(GetContext(), StringTable.Lookup(-1427968377), new System.Func<ScriptValue, ScriptValue[], ScriptValue>((ScriptValue self, ScriptValue[] args) => GetElement(self)), 0, ValueFlags.Hidden), ValueFlags.HiddenWritable);
        SetProperties(descriptors);
        // Symbol-keyed members go through a separate builder and SetKeyProperties, apart from the
        // string-keyed set.
        DescriptorBuilder keyed = new DescriptorBuilder(1);
        // The ToPrimitive hook is declared with an arity of 1 and ignores its arguments. Every
        // conversion hint therefore yields the same element.
        keyed[Keys.ToPrimitive] = new Binding(new NativeFunction(GetContext(), StringTable.Lookup(-1426220004), new System.Func<ScriptValue, ScriptValue[], ScriptValue>(ResolveElement), 1, ValueFlags.Hidden), ValueFlags.Hidden);
        keyed[Keys.ToStringTag] = new Binding(new Descriptor(StringTable.Lookup(-1427159316)), ValueFlags.Hidden);
        SetKeyProperties(keyed);
    }

    /// <summary>
    /// Relies on GetElement, so a receiver that is neither an ElementNode nor an ExpressionHolder
    /// has been reported before ToString is reached.
    /// </summary>
    private ScriptValue GetElementString(ScriptValue self, ScriptValue[] args)
    {
        return new Descriptor(GetElement(self).ToString());
    }

    private ScriptValue ResolveElement(ScriptValue self, ScriptValue[] args)
    {
        return GetElement(self);
    }

    /// <summary>
    /// Tries the receiver as an ElementNode first, and then as an ExpressionHolder, whose
    /// GetExpression result is returned. Any other value is reported as InvalidTypeError and null
    /// is returned if Report returns.
    /// </summary>
    private ElementNode GetElement(ScriptValue value)
    {
        ElementNode element = value as ElementNode;
        if (element != null)
        {
            return element;
        }
        ExpressionHolder holder = value as ExpressionHolder;
        if (holder != null)
        {
            return holder.GetExpression();
        }
        ErrorReporter.Report(InvalidTypeError, null);
        return null;
    }
}

internal sealed partial class JtvTypeMapping : BaseMemberBinder
{
    /// <summary>
    /// Caches typeof(JtvType) for GetTargetType to return.
    /// </summary>
    static JtvTypeMapping()
    {
        jtvType = typeof(JtvType);
    }

    public override void RegisterProperties()
    {
        AddMember(StringTable.Lookup(-1427503291), Arity.Any);
        AddMember(StringTable.Lookup(-1427998415), Arity.Any);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override global::System.Type GetTargetType()
    {
        return jtvType;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override global::System.Type GetBaseType()
    {
        return RootObjectBinder.ObjectType;
    }
}

internal sealed partial class ObjectTypeMapping : ConstantMapperBase
{
    static ObjectTypeMapping()
    {
        objectType = typeof(object);
    }

    public override void RegisterProperties()
    {
        // Registers a single member that takes exactly one argument.
        AddMember(StringTable.Lookup(-1427435307), Arity.One);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override global::System.Type GetTargetType()
    {
        return objectType;
    }

    /// <summary>
    /// The target's value is cast to ElementHandle, so a target holding any other type throws
    /// InvalidCastException. Only one method name is handled; every other name throws
    /// EvaluationException rather than falling back to a base implementation.
    /// </summary>
    protected sealed override CallResult InvokeMethod(string name, CallResult target, CallResult[] arguments)
    {
        ElementHandle handle = (ElementHandle)target.GetValue();
        if (name == StringTable.Lookup(-1426153459))
        {
            return WrapValue(handle.GetValue());
        }
        throw new EvaluationException(StringTable.Lookup(-1426150139));
    }
}

internal sealed partial class GeiTypeMapping : BaseMemberBinder
{
    /// <summary>
    /// Caches typeof(GeiType) for GetTargetType to return.
    /// </summary>
    static GeiTypeMapping()
    {
        geiType = typeof(GeiType);
    }

    /// <summary>
    /// Registers six members with any arity. The last two are the same lookups used by the other
    /// BaseMemberBinder mappings.
    /// </summary>
    public override void RegisterProperties()
    {
        AddMember(StringTable.Lookup(-1427410730), Arity.Any);
        AddMember(StringTable.Lookup(-1427409825), Arity.Any);
        AddMember(StringTable.Lookup(-1427410748), Arity.Any);
        AddMember(StringTable.Lookup(-1427409880), Arity.Any);
        AddMember(StringTable.Lookup(-1427503291), Arity.Any);
        AddMember(StringTable.Lookup(-1427998415), Arity.Any);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override global::System.Type GetTargetType()
    {
        return geiType;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override global::System.Type GetBaseType()
    {
        return RootObjectBinder.ObjectType;
    }
}

internal sealed partial class WcfSchemaDescriptor : BaseMemberBinder
{
    static WcfSchemaDescriptor()
    {
        wcfType = typeof(WcfType);
    }

    /// <summary>
    /// Four plain names are added with AddName, then the members with AddMember. Every member takes
    /// any arity except the last, which takes exactly one argument.
    /// </summary>
    public override void RegisterProperties()
    {
        AddName(StringTable.Lookup(-1426149969));
        AddName(StringTable.Lookup(-1426149925));
        AddName(StringTable.Lookup(-1426149941));
        AddName(StringTable.Lookup(-1426149920));
        AddMember(StringTable.Lookup(-1428002334), Arity.Any);
        AddMember(StringTable.Lookup(-1427997456), Arity.Any);
        AddMember(StringTable.Lookup(-1427409687), Arity.Any);
        AddMember(StringTable.Lookup(-1428002264), Arity.Any);
        AddMember(StringTable.Lookup(-1427160243), Arity.Any);
        AddMember(StringTable.Lookup(-1428002624), Arity.Any);
        AddMember(StringTable.Lookup(-1427999567), Arity.Any);
        AddMember(StringTable.Lookup(-1427997183), Arity.Any);
        AddMember(StringTable.Lookup(-1427997130), Arity.Any);
        AddMember(StringTable.Lookup(-1427997127), Arity.Any);
        AddMember(StringTable.Lookup(-1427997140), Arity.Any);
        AddMember(StringTable.Lookup(-1427997097), Arity.Any);
        AddMember(StringTable.Lookup(-1427883579), Arity.Any);
        AddMember(StringTable.Lookup(-1427998425), Arity.Any);
        AddMember(StringTable.Lookup(-1427431211), Arity.Any);
        AddMember(StringTable.Lookup(-1427503291), Arity.Any);
        AddMember(StringTable.Lookup(-1427998415), Arity.Any);
        AddMember(StringTable.Lookup(-1427131853), Arity.Any);
        AddMember(StringTable.Lookup(-1427160750), Arity.Any);
        AddMember(StringTable.Lookup(-1427160138), Arity.Any);
        AddMember(StringTable.Lookup(-1427160157), Arity.Any);
        AddMember(StringTable.Lookup(-1427159530), Arity.One);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override global::System.Type GetTargetType()
    {
        return wcfType;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override global::System.Type GetBaseType()
    {
        return RootObjectBinder.ObjectType;
    }

    /// <summary>
    /// Adds one member per named child record, and keys is shared with base.CollectKeys. Children
    /// with a null or empty name are skipped. A key already present among the record's own
    /// properties is not added, so the property shadows the child. For example, two children both
    /// named "x" produce one AddMember call, because the second finds the key already in keys.
    /// </summary>
    protected sealed override void CollectKeys(DataRecord record, System.Collections.Generic.Dictionary<string, bool> keys)
    {
        foreach (DataRecord child in record.GetChildren().GetItems())
        {
            if (string.IsNullOrEmpty(child.GetName()))
            {
                continue;
            }
            string key = StringTable.Lookup(-1427168565) + child.GetName();
            if (record.GetProperties().ContainsKey(key))
            {
                continue;
            }
            if (!keys.ContainsKey(key))
            {
                AddMember(key, Arity.Any);
                keys.Add(key, true);
            }
        }
        // Runs after the child keys are recorded, so the base pass sees them in keys.
        base.CollectKeys(record, keys);
    }

    /// <summary>
    /// Resolves method names against the schema before deferring to the base class. Unknown names
    /// and unmatched record lookups both end in base.InvokeMethod.
    /// </summary>
    protected sealed override CallResult InvokeMethod(string name, CallResult target, CallResult[] arguments)
    {
        WcfType schema = (WcfType)target.GetValue();
        if (name == StringTable.Lookup(-1426153368))
        {
            // Returns all of the schema's records wrapped as a list.
            return WrapList(schema.GetRecords());
        }
        if (name.StartsWith(StringTable.Lookup(-1426153320)))
        {
            // Takes the record name as everything after the first five characters of the method
            // name.
            string recordName = name.Substring(5);
            DataRecord record = schema.FindRecord(recordName);
            // A missing record does not fail here; control falls through to base.InvokeMethod with
            // the original name.
            if (record != null)
            {
                return WrapObject(record, record.GetType());
            }
        }
        return base.InvokeMethod(name, target, arguments);
    }
}
