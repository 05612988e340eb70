internal sealed partial class ScriptObjectBinding : BaseBinding
{
    /// <summary>
    /// Keeps the constructor object that RegisterProperties publishes under
    /// PropertyNames.Constructor, and stores the function table in sourceModel.
    /// </summary>
    public ScriptObjectBinding(BindingContext context, Scope scope, ConstructorObject constructor, FunctionTable functions): base(context, scope)
    {
        constructorObject = constructor;
        sourceModel = functions;
    }
    
    /// <summary>
    /// Builds a four-entry descriptor set: the constructor, then native functions for Add, Remove
    /// and SetHandler. Each entry is configurable, writable and in EnumerableSet. A to-string tag
    /// symbol follows, and it is only configurable. Each function is created with the same
    /// looked-up string that serves as its property key, so a function's name matches the key it is
    /// stored under.
    /// </summary>
    protected override void RegisterProperties()
    {
        DescriptorSet properties = new DescriptorSet(4, false);
        properties[PropertyNames.Constructor] = new Binding(constructorObject, ValueFlags.Configurable | ValueFlags.Writable | ValueFlags.EnumerableSet);
        // The integer passed after the delegate is 2 here, 1 for Remove and 0 for SetHandler. It
        // is not the number of arguments each method reads: Add reads three, so options may be
        // left out.
        properties[(PropertyKey)StringTable.Lookup(-1426219414)] = new Binding(new NativeFunction(GetEngine(), StringTable.Lookup(-1426219414), new System.Func<ScriptValue, ScriptValue[], ScriptValue>(Add), 2, ValueFlags.Configurable), ValueFlags.Configurable | ValueFlags.Writable | ValueFlags.EnumerableSet);
        properties[(PropertyKey)StringTable.Lookup(-1426219367)] = new Binding(new NativeFunction(GetEngine(), StringTable.Lookup(-1426219367), new System.Func<ScriptValue, ScriptValue[], ScriptValue>(Remove), 1, ValueFlags.Configurable), ValueFlags.Configurable | ValueFlags.Writable | ValueFlags.EnumerableSet);
        properties[(PropertyKey)StringTable.Lookup(-1426219382)] = new Binding(new NativeFunction(GetEngine(), StringTable.Lookup(-1426219382), new System.Func<ScriptValue, ScriptValue[], ScriptValue>(SetHandler), 0, ValueFlags.Configurable), ValueFlags.Configurable | ValueFlags.Writable | ValueFlags.EnumerableSet);
        // Installed only after all four entries are written, so the object gets the finished set
        // in one call.
        SetProperties(properties);
        // Capacity 1 matches the single tag entry; its value is a plain looked-up string rather
        // than a function.
        DescriptorBuilder symbols = new DescriptorBuilder(1);
        symbols[Keys.ToStringTag] = new Binding(StringTable.Lookup(-1426219440), ValueFlags.Configurable);
        SetSymbols(symbols);
    }

    /// <summary>
    /// Checks the receiver through GetTarget, then reads key, value and options by position through
    /// ArgumentHelper.GetArgument. It runs three checks in order before anything is stored: key
    /// type, key versus value, then options type. Only then are the three values wrapped as one
    /// ScriptArguments entry and handed to the target.
    /// </summary>
    private ScriptValue Add(ScriptValue thisValue, ScriptValue[] arguments)
    {
        ScriptTarget target = GetTarget(thisValue);
        ScriptValue key = ArgumentHelper.GetArgument(arguments, 0);
        ScriptValue value = ArgumentHelper.GetArgument(arguments, 1);
        ScriptValue options = ArgumentHelper.GetArgument(arguments, 2);
        // The key must be of the intrinsic key type returned by Intrinsics.GetKeyType.
        if (!ValueChecker.IsOfType(key, Intrinsics.GetKeyType()))
        {
            ErrorReporter.ReportError(CurrentScope, StringTable.Lookup(-1426219356));
        }
        // Rejects a value that is the same value as its key under SameValue, e.g. calling add(k,
        // k) with one object k for both arguments.
        if (ScriptValue.SameValue(key, value))
        {
            ErrorReporter.ReportError(CurrentScope, StringTable.Lookup(-1426219315));
        }
        // Options pass when they are of the key type, or when they are null or undefined, so
        // leaving them out is allowed.
        if (!ValueChecker.IsOfType(options, Intrinsics.GetKeyType()) && !ValueChecker.IsNullOrUndefined(options))
        {
            // If options is a C# null, options?.ToString() yields null and string.Concat treats it
            // as empty, so the message is just the looked-up text.
            ErrorReporter.ReportError(CurrentScope, string.Concat(options?.ToString(), StringTable.Lookup(-1426219248)));
        }
        // The entry keeps key, value and options in this order, as read above.
        ScriptArguments entry = new ScriptArguments(key, value, options);
        target.AddEntry(entry);
        // The script always sees undefined here, whatever AddEntry does with the entry.
        return ScriptValue.Undefined;
    }

    /// <summary>
    /// Only checks the key's type; whatever target.RemoveEntry returns is passed back to the script
    /// unchanged.
    /// </summary>
    private ScriptValue Remove(ScriptValue thisValue, ScriptValue[] arguments)
    {
        ScriptTarget target = GetTarget(thisValue);
        ScriptValue key = ArgumentHelper.GetArgument(arguments, 0);
        if (!ValueChecker.IsOfType(key, Intrinsics.GetKeyType()))
        {
            // The offending key's text comes first in the message, then the looked-up suffix; a C#
            // null key adds nothing.
            ErrorReporter.ReportError(CurrentScope, string.Concat(key?.ToString(), StringTable.Lookup(-1426219255)));
        }
        return target.RemoveEntry(key);
    }

    /// <summary>
    /// Calls GetTarget only for its receiver check and discards the result. A handler passes if it
    /// is null, undefined or a ScriptCallable.
    /// </summary>
    private ScriptValue SetHandler(ScriptValue thisValue, ScriptValue[] arguments)
    {
        GetTarget(thisValue);
        ScriptValue handler = ArgumentHelper.GetArgument(arguments, 0);
        if (!ValueChecker.IsNullOrUndefined(handler) && !(handler is ScriptCallable))
        {
            ErrorReporter.ReportError(CurrentScope, string.Concat(handler?.ToString(), StringTable.Lookup(-1426219180)));
        }
        // Any value that is not a ScriptCallable becomes null through the as cast, so null or
        // undefined arrives as a null handler. The call goes through ScriptTarget, not through the
        // receiver checked above.
        ScriptTarget.SetHandler(handler as ScriptCallable);
        return ScriptValue.Undefined;
    }

    /// <summary>
    /// Receiver check shared by Add, Remove and SetHandler. It returns the receiver as a
    /// ScriptTarget. Otherwise it reports an error in CurrentScope, and returns null only if
    /// ReportError returns.
    /// </summary>
    private ScriptTarget GetTarget(ScriptValue thisValue)
    {
        ScriptTarget target = thisValue as ScriptTarget;
        if (target != null)
        {
            return target;
        }
        ErrorReporter.ReportError(CurrentScope, StringTable.Lookup(-1426219188));
        return null;
    }
}
/// <summary>
/// Turns a percentage into a length in points, measured against the reference size of the source's
/// context.
/// </summary>
internal sealed class PercentScaleConverter : BaseConverter
{
    protected override ConvertedValue ComputePercentage(ScriptSource source, double percent)
    {
        // Divides by 100 so that, e.g., 50 becomes 0.5.
        double fraction = percent / 100d;
        // The reference size is converted to points before multiplying, so the result is in
        // points. Worked example: 50 percent of a 12-point reference gives 0.5 × 12 = 6.
        ScriptResult result = ResultFactory.Create(fraction * source.GetContext().GetReferenceSize().ConvertTo(LengthUnit.Point));
        return result;
    }
}
internal sealed partial class ElementMemberBinder : BaseMemberBinder
{
    /// <summary>
    /// Sets targetType to ElementObject; GetTargetType reports this value.
    /// </summary>
    static ElementMemberBinder()
    {
        targetType = typeof(ElementObject);
    }
    
    /// <summary>
    /// Registers every listed name as a read/write property, in the order shown. The last pair of
    /// distinct keys used by the other member binders is also registered here, at 119 and 120.
    /// </summary>
    public override void RegisterProperties()
    {
        RegisterProperty(StringTable.Lookup(-1426150259), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1427584471), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1427410841), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1427997456), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1427434080), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1427433644), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1427409687), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1427647936), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1427160243), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1428002624), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1427999567), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1427999489), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1426150071), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1427997130), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1427997127), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1427997140), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1427997097), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1427883579), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1426150084), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1427998425), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1427980208), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1427503291), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1427998415), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1426150048), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1427131853), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1427160750), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1427160138), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1427160157), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1426150084), Arity.ReadWrite);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type GetTargetType()
    {
        return targetType;
    }
    
    /// <summary>
    /// Gives DataRecord as the parent type: RootObjectBinder's static constructor sets ObjectType
    /// to typeof(DataRecord).
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type GetParentType()
    {
        return RootObjectBinder.ObjectType;
    }
    
    /// <summary>
    /// Handles two name pairs itself: two getter names return the element's value, and two setter
    /// names store a new one. Every other name goes to the base binder. The instance must be an
    /// ElementObject, or the cast throws InvalidCastException.
    /// </summary>
    protected override CallResult InvokeMethod(string name, CallResult result, CallResult[] arguments)
    {
        ElementObject element = (ElementObject)result.GetInstance();
        if (name == StringTable.Lookup(-1426150211) || name == StringTable.Lookup(-1426150109))
        {
            // A null value becomes script null rather than an empty string.
            if (element.GetValue() != null)
            {
                return CreateString(element.GetValue());
            }
            return CreateNull();
        }
        if (name == StringTable.Lookup(-1426150231) || name == StringTable.Lookup(-1426150050))
        {
            // Reads arguments[0] with no count check, so callers must pass at least one argument.
            // The value is stored as its ToString text.
            element.SetValue(arguments[0].ToString());
            return CreateUndefined();
        }
        return base.InvokeMethod(name, result, arguments);
    }
}
internal sealed partial class SimpleMemberBinder : BaseMemberBinder
{
    /// <summary>
    /// Sets targetType to SimpleObject for GetTargetType.
    /// </summary>
    static SimpleMemberBinder()
    {
        targetType = typeof(SimpleObject);
    }
    
    /// <summary>
    /// Registers seven read/write properties. Most member binders here also register the last two
    /// keys; RootObjectBinder and ObjectStateBinder do not.
    /// </summary>
    public override void RegisterProperties()
    {
        RegisterProperty(StringTable.Lookup(-1428002795), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1427686793), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1427490162), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1428002809), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1428002805), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1427503291), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1427998415), Arity.ReadWrite);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type GetTargetType()
    {
        return targetType;
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type GetParentType()
    {
        return RootObjectBinder.ObjectType;
    }
}
internal sealed partial class ValueMemberBinder : BaseObjectBinder
{
    /// <summary>
    /// Derives from BaseObjectBinder rather than BaseMemberBinder, and binds ValueObject.
    /// </summary>
    static ValueMemberBinder()
    {
        targetType = typeof(ValueObject);
    }
    
    /// <summary>
    /// Registers four read/write properties; the first key is also used by ElementMemberBinder at
    /// 98.
    /// </summary>
    public override void RegisterProperties()
    {
        RegisterProperty(StringTable.Lookup(-1426150259), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1427503291), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1427998415), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1427161195), Arity.ReadWrite);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type GetTargetType()
    {
        return targetType;
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type GetParentType()
    {
        return RootObjectBinder.ObjectType;
    }
    
    /// <summary>
    /// Handles the numeric value as a nullable float. There are two getter/setter pairs for it, one
    /// using numbers and one using invariant-culture text, plus pairs for format and display text.
    /// Getters return directly. Setters fall through to base.InvokeMethod after storing. An unknown
    /// name throws, so base is reached only after a setter branch.
    /// </summary>
    protected override CallResult InvokeMethod(string name, CallResult result, CallResult[] arguments)
    {
        ValueObject valueObject = (ValueObject)result.GetInstance();
        if (name == StringTable.Lookup(-1426150211))
        {
            // Only the two numeric getters check for a null instance; the other branches call
            // straight into valueObject.
            if (valueObject == null)
            {
                return CreateNull();
            }
            // An object holding no numeric value gives null, as a missing object does.
            if (!valueObject.GetNumericValue().HasValue)
            {
                return CreateNull();
            }
            return CreateNumber(valueObject.GetNumericValue().Value);
        }
        if (name == StringTable.Lookup(-1426150231))
        {
            // ToNumber gives a double that is narrowed to float. For example, 0.1 is stored as the
            // nearest float, and 1e40 becomes positive infinity.
            valueObject.SetNumericValue(new System.Nullable<float>((float)arguments[0].ToNumber()));
        }
        else if (name == StringTable.Lookup(-1426150203))
        {
            // Format text is returned as it is stored, with no culture handling.
            return CreateString(valueObject.GetFormat());
        }
        else if (name == StringTable.Lookup(-1426150197))
        {
            valueObject.SetFormat(arguments[0].ToString());
        }
        else if (name == StringTable.Lookup(-1426150151))
        {
            return CreateString(valueObject.GetDisplayText());
        }
        else if (name == StringTable.Lookup(-1426150165))
        {
            valueObject.SetDisplayText(arguments[0].ToString());
        }
        else if (name == StringTable.Lookup(-1427644914))
        {
            if (valueObject == null)
            {
                return CreateNull();
            }
            if (!valueObject.GetNumericValue().HasValue)
            {
                return CreateNull();
            }
            // Invariant culture keeps the text independent of the thread culture: 1.5f always
            // becomes "1.5", never "1,5".
            return CreateString(valueObject.GetNumericValue().Value.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
        else if (name == StringTable.Lookup(-1427644866))
        {
            // NumberStyles.Any with invariant culture accepts thousands separators, exponents and
            // a leading sign, so "1,234.5" parses to 1234.5. Text that is not a number makes
            // float.Parse throw FormatException.
            valueObject.SetNumericValue(new System.Nullable<float>(float.Parse(arguments[0].ToString(), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture)));
        }
        else
        {
            // Unlike the other binders here, an unrecognised name throws EvaluationException
            // instead of being passed to the base binder.
            throw new EvaluationException(StringTable.Lookup(-1426150139));
        }
        // Reached only from the four setter branches, once their value is stored.
        return base.InvokeMethod(name, result, arguments);
    }
}
internal sealed partial class TypeMemberBinder : BaseMemberBinder
{
    static TypeMemberBinder()
    {
        // Sets targetType to TypeObject for GetTargetType.
        targetType = typeof(TypeObject);
    }

    /// <summary>
    /// Registers four read/write properties, the last two being the shared pair.
    /// </summary>
    public override void RegisterProperties()
    {
        RegisterProperty(StringTable.Lookup(-1428002090), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1427714414), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1427503291), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1427998415), Arity.ReadWrite);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type GetTargetType()
    {
        return targetType;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type GetParentType()
    {
        return RootObjectBinder.ObjectType;
    }
}
internal sealed partial class ObjectStateBinder : BaseObjectBinder
{
    /// <summary>
    /// Binds StateObject; RegisterProperties adds no names, so this binder adds only the content
    /// step in ApplyState.
    /// </summary>
    static ObjectStateBinder()
    {
        targetType = typeof(StateObject);
    }
 
    public override void RegisterProperties()
    {
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type GetTargetType()
    {
        return targetType;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type GetParentType()
    {
        return RootObjectBinder.ObjectType;
    }

    /// <summary>
    /// A null instance returns early and never reaches base.ApplyState. Otherwise any content is
    /// published first, then the base state is applied.
    /// </summary>
    protected override void ApplyState(CallResult result)
    {
        StateObject stateObject = (StateObject)result.GetInstance();
        if (stateObject == null)
        {
            return;
        }
        if (stateObject.GetContent() != null)
        {
            // Publishes the content under the key that ElementMemberBinder registers at 108.
            // CreateObject is given the content's runtime type, not a declared one.
            SetPropertyValue(result, StringTable.Lookup(-1427999567), CreateObject(stateObject.GetContent(), stateObject.GetContent().GetType()));
        }
        base.ApplyState(result);
    }
}
internal sealed partial class ZhqFlagBinding : BaseBinding
{
    /// <summary>
    /// Stores the function table in sourceModel and the handle source later published as a writable
    /// property.
    /// </summary>
    internal ZhqFlagBinding(BindingContext context, Scope scope, HandleSource source, FunctionTable functions): base(context, scope)
    {
        sourceModel = functions;
        handleSource = source;
    }

    protected override void RegisterProperties()
    {
        // The append function is built before the set and kept in appendFunction, as well as being
        // published under its own name at 355.
        appendFunction = new NativeFunction(GetEngine(), StringTable.Lookup(-1427308544), new System.Func<ScriptValue, ScriptValue[], ScriptValue>(AppendValue), 1, ValueFlags.Configurable);
        // Capacity 5 matches the five entries written below.
        DescriptorSet properties = new DescriptorSet(5, false);
        // A numeric 0 that is only configurable, neither writable nor in EnumerableSet.
        properties[(PropertyKey)StringTable.Lookup(-1427151684)] = new Binding(0, ValueFlags.Configurable);
        properties[(PropertyKey)StringTable.Lookup(-1427970319)] = new Binding(handleSource, ValueFlags.Configurable | ValueFlags.Writable | ValueFlags.EnumerableSet);
        // The method entries here are configurable and writable but, unlike those in
        // ScriptObjectBinding, are not in EnumerableSet.
        properties[(PropertyKey)StringTable.Lookup(-1427435972)] = new Binding(new NativeFunction(GetEngine(), StringTable.Lookup(-1427435972), new System.Func<ScriptValue, ScriptValue[], ScriptValue>(ContainsValue), 1, ValueFlags.Configurable), ValueFlags.Configurable | ValueFlags.Writable);
        properties[(PropertyKey)StringTable.Lookup(-1427308544)] = new Binding(appendFunction, ValueFlags.Configurable | ValueFlags.Writable);
        properties[(PropertyKey)StringTable.Lookup(-1427435946)] = new Binding(new NativeFunction(GetEngine(), StringTable.Lookup(-1427435946), new System.Func<ScriptValue, ScriptValue[], ScriptValue>(DeleteValue), 1, ValueFlags.Configurable), ValueFlags.Configurable | ValueFlags.Writable);
        SetProperties(properties);
        DescriptorBuilder symbols = new DescriptorBuilder(1);
        symbols[Keys.ToStringTag] = new Binding(StringTable.Lookup(-1426222080), false, false, true);
        SetSymbols(symbols);
    }

    /// <summary>
    /// Appends one argument and returns the receiver rather than undefined, so a script can chain
    /// calls such as h.append(a).append(b).
    /// </summary>
    private ScriptValue AppendValue(ScriptValue thisValue, ScriptValue[] arguments)
    {
        ScriptHandle handle = GetHandle(thisValue);
        handle.Append(ArgumentHelper.GetArgument(arguments, 0));
        return thisValue;
    }

    /// <summary>
    /// Maps the handle's bool result to the shared Arguments.True or Arguments.False values.
    /// </summary>
    private ScriptValue ContainsValue(ScriptValue thisValue, ScriptValue[] arguments)
    {
        ScriptHandle handle = GetHandle(thisValue);
        if (handle.Contains(ArgumentHelper.GetArgument(arguments, 0)))
        {
            return Arguments.True;
        }
        return Arguments.False;
    }

    /// <summary>
    /// Gives true only when the handle's Delete reports success, otherwise false.
    /// </summary>
    private ScriptValue DeleteValue(ScriptValue thisValue, ScriptValue[] arguments)
    {
        ScriptHandle handle = GetHandle(thisValue);
        if (handle.Delete(ArgumentHelper.GetArgument(arguments, 0)))
        {
            return Arguments.True;
        }
        return Arguments.False;
    }

    /// <summary>
    /// Same receiver check as GetTarget, but for ScriptHandle. It returns null only if ReportError
    /// returns.
    /// </summary>
    private ScriptHandle GetHandle(ScriptValue thisValue)
    {
        ScriptHandle handle = thisValue as ScriptHandle;
        if (handle != null)
        {
            return handle;
        }
        ErrorReporter.ReportError(CurrentScope, StringTable.Lookup(-1426198862));
        return null;
    }
}
internal sealed partial class GxtMemberBinder : BaseMemberBinder
{
    static GxtMemberBinder()
    {
        // Sets targetType to GxtObject for GetTargetType.
        targetType = typeof(GxtObject);
    }

    public override void RegisterProperties()
    {
        RegisterProperty(StringTable.Lookup(-1427435762), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1427503291), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1427998415), Arity.ReadWrite);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type GetTargetType()
    {
        return targetType;
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type GetParentType()
    {
        return RootObjectBinder.ObjectType;
    }
}
internal sealed partial class KthMemberBinder : BaseMemberBinder
{
    static KthMemberBinder()
    {
        // Sets targetType to KthObject for GetTargetType.
        targetType = typeof(KthObject);
    }
    
    /// <summary>
    /// Registers four type-specific read/write properties, then the shared pair.
    /// </summary>
    public override void RegisterProperties()
    {
        RegisterProperty(StringTable.Lookup(-1427998821), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1427998795), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1427998811), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1427998762), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1427503291), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1427998415), Arity.ReadWrite);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type GetTargetType()
    {
        return targetType;
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type GetParentType()
    {
        return RootObjectBinder.ObjectType;
    }
}
internal sealed partial class RootObjectBinder : BaseObjectBinder
{
    /// <summary>
    /// Sets ObjectType to DataRecord. Every other binder here returns this from GetParentType, so
    /// it must be set before those binders ask for their parent.
    /// </summary>
    static RootObjectBinder()
    {
        ObjectType = typeof(DataRecord);
    }
    
    /// <summary>
    /// Registers eleven methods and six properties, of which only the one at 480 is writable. It
    /// then publishes this binder as the static Instance. LookupByName depends on Instance, so it
    /// works only after RegisterProperties has run, and a later call replaces Instance.
    /// </summary>
    public override void RegisterProperties()
    {
        RegisterMethod(StringTable.Lookup(-1426149584));
        RegisterMethod(StringTable.Lookup(-1426149593));
        RegisterMethod(StringTable.Lookup(-1426149552));
        RegisterMethod(StringTable.Lookup(-1427435206));
        RegisterMethod(StringTable.Lookup(-1426149564));
        RegisterMethod(StringTable.Lookup(-1426149515));
        RegisterMethod(StringTable.Lookup(-1426149521));
        RegisterMethod(StringTable.Lookup(-1426149475));
        RegisterMethod(StringTable.Lookup(-1426149493));
        RegisterMethod(StringTable.Lookup(-1427435198));
        RegisterMethod(StringTable.Lookup(-1426149447));
        RegisterProperty(StringTable.Lookup(-1427158342), Arity.ReadOnly);
        RegisterProperty(StringTable.Lookup(-1426149462), Arity.ReadOnly);
        RegisterProperty(StringTable.Lookup(-1426149824), Arity.ReadOnly);
        RegisterProperty(StringTable.Lookup(-1427417130), Arity.ReadOnly);
        RegisterProperty(StringTable.Lookup(-1427147622), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1426149436), Arity.ReadOnly);
        Instance = this;
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type GetTargetType()
    {
        return ObjectType;
    }
    
    /// <summary>
    /// The null test runs first, so it answers even for a null record. Every branch after it
    /// dereferences the record. name.Equals requires a non-null name, while the == tests would
    /// accept null.
    /// </summary>
    protected override CallResult InvokeMethod(string name, CallResult result, CallResult[] arguments)
    {
        DataRecord record = (DataRecord)result.GetInstance();
        if (name.Equals(StringTable.Lookup(-1426149779)))
        {
            return CreateBoolean(record == null);
        }
        // The first three names registered at 465 to 467 give undefined here instead of being
        // passed to the base binder.
        if (name == StringTable.Lookup(-1426149584) || name == StringTable.Lookup(-1426149593) || name == StringTable.Lookup(-1426149552))
        {
            return CreateUndefined();
        }
        if (name == StringTable.Lookup(-1426149387))
        {
            return CreateString(record.GetName());
        }
        if (name == StringTable.Lookup(-1426149382))
        {
            return CreateBoolean(record.IsReadOnly());
        }
        if (name == StringTable.Lookup(-1426153456))
        {
            // A record with no parent gives undefined rather than null. Otherwise the parent is
            // wrapped using its runtime type.
            DataRecord parent = record.GetParent();
            if (parent == null)
            {
                return CreateUndefined();
            }
            return CreateObject(parent, parent.GetType());
        }
        return base.InvokeMethod(name, result, arguments);
    }
    
    /// <summary>
    /// Does no lookup: it wraps the given name as a string through the static Instance, which must
    /// already be set by RegisterProperties.
    /// </summary>
    public static CallResult LookupByName(string name)
    {
        return Instance.CreateString(name);
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type GetParentType()
    {
        // Unlike every other binder here, whose parent is DataRecord, this one gives
        // KnownTypes.RootType.
        return KnownTypes.RootType;
    }
}
internal sealed partial class PtmMemberBinder : BaseMemberBinder
{
    static PtmMemberBinder()
    {
        // Sets targetType to PtmObject for GetTargetType.
        targetType = typeof(PtmObject);
    }

    public override void RegisterProperties()
    {
        RegisterProperty(StringTable.Lookup(-1427999104), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1427137656), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1427999051), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1427503291), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1427998415), Arity.ReadWrite);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type GetTargetType()
    {
        return targetType;
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type GetParentType()
    {
        return RootObjectBinder.ObjectType;
    }
}
internal sealed partial class AssMemberBinder : BaseMemberBinder
{
    static AssMemberBinder()
    {
        // Sets targetType to AssObject; its second key is also registered by ElementMemberBinder
        // at 117.
        targetType = typeof(AssObject);
    }

    public override void RegisterProperties()
    {
        RegisterProperty(StringTable.Lookup(-1427144042), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1427998425), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1427503291), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1427998415), Arity.ReadWrite);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type GetTargetType()
    {
        return targetType;
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type GetParentType()
    {
        return RootObjectBinder.ObjectType;
    }
}
internal sealed partial class DlqMemberBinder : BaseMemberBinder
{
    static DlqMemberBinder()
    {
        // Sets targetType to DlqObject for GetTargetType.
        targetType = typeof(DlqObject);
    }

    public override void RegisterProperties()
    {
        RegisterProperty(StringTable.Lookup(-1427161048), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1427623628), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1427503291), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1427998415), Arity.ReadWrite);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type GetTargetType()
    {
        return targetType;
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type GetParentType()
    {
        return RootObjectBinder.ObjectType;
    }
}
internal sealed partial class FacStateBinder : BaseMemberBinder
{
    static FacStateBinder()
    {
        targetType = typeof(FacObject);
    }

    /// <summary>
    /// Registers the shared pair as read/write, and one further name as read-only.
    /// </summary>
    public override void RegisterProperties()
    {
        RegisterProperty(StringTable.Lookup(-1427503291), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1427998415), Arity.ReadWrite);
        RegisterProperty(StringTable.Lookup(-1426153398), Arity.ReadOnly);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type GetTargetType()
    {
        return targetType;
    }

    /// <summary>
    /// Runs the base state first. It then registers each entry key of the FacObject as a read/write
    /// property, once per object, guarded by its registered flag.
    /// </summary>
    protected override void ApplyState(CallResult result)
    {
        base.ApplyState(result);
        FacObject facObject = result.GetInstance() as FacObject;
        // Skips when the instance is not a FacObject, has no entries, or has already registered
        // them.
        if (facObject == null || facObject.GetEntries() == null || facObject.AreEntriesRegistered())
        {
            return;
        }
        foreach (System.Collections.Generic.KeyValuePair<string, PropertyEntry> entry in facObject.GetEntries())
        {
            RegisterProperty(entry.Key, Arity.ReadWrite);
        }
        // The flag is set only after the loop. If a RegisterProperty call throws partway, the flag
        // stays false and the next ApplyState retries every key.
        facObject.SetEntriesRegistered(true);
    }

    /// <summary>
    /// One name returns the owner's child object. Otherwise, names starting with one of two
    /// prefixes read or write an entry, with the key taken after the prefix. Anything unmatched,
    /// including a prefixed name whose key is missing, goes to the base binder.
    /// </summary>
    protected override CallResult InvokeMethod(string name, CallResult result, CallResult[] arguments)
    {
        FacObject facObject = (FacObject)result.GetInstance();
        if (name == StringTable.Lookup(-1426153345))
        {
            // The child is wrapped using its runtime type.
            FacChild child = facObject.GetOwner().GetChild();
            return CreateObject(child, child.GetType());
        }
        if (facObject.GetEntries() != null)
        {
            if (name.StartsWith(StringTable.Lookup(-1427644998)))
            {
                // Substring(4) drops exactly four characters, so a key is found only when the
                // prefix is that long.
                string key = name.Substring(4);
                PropertyEntry entry;
                if (facObject.GetEntries().TryGetValue(key, out entry))
                {
                    // Returns the PropertyEntry object itself, not its Value string.
                    return CreateObject(entry, entry.GetType());
                }
            }
            else if (name.StartsWith(StringTable.Lookup(-1427970342)))
            {
                string key = name.Substring(4);
                PropertyEntry entry;
                if (facObject.GetEntries().TryGetValue(key, out entry))
                {
                    // Stores arguments[0] as text, then falls through to the base binder like
                    // unmatched names; there is no check that an argument was passed.
                    entry.Value = arguments[0].ToString();
                }
            }
        }
        return base.InvokeMethod(name, result, arguments);
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type GetParentType()
    {
        return RootObjectBinder.ObjectType;
    }
}
