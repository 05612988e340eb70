/// <summary>
/// Maps the MieTarget type for the binding layer by registering five names read from the string
/// table, each with read-write access, and reporting ObjectPrototype2.ObjectType as the base type.
/// </summary>
internal sealed class MieRegistry : BaseFieldMapping {
    private static readonly System.Type targetType;
    /// <summary>
    /// The static constructor stores the target type once per class, so each GetTargetType call
    /// returns the same Type instance.
    /// </summary>
    static MieRegistry() => targetType = typeof(MieTarget);
    public override void RegisterMappings() {
        RegisterProperty(StringTable.GetString(618905862), BindingKind.ReadWrite);
        RegisterProperty(StringTable.GetString(618905879), BindingKind.ReadWrite);
        RegisterProperty(StringTable.GetString(618909414), BindingKind.ReadWrite);
        // This key and the next one are also registered, in the same order, by ChfRegistry and
        // KseRegistry.
        RegisterProperty(StringTable.GetString(619431210), BindingKind.ReadWrite);
        RegisterProperty(StringTable.GetString(618910524), BindingKind.ReadWrite);
    }
    public override System.Type GetTargetType() => targetType;
    protected override System.Type GetBaseType() => ObjectPrototype2.ObjectType;
}
/// <summary>
/// Builds a node whose class name comes from the string table and which owns a FlagPrototype that
/// is created with a back reference to this node.
/// </summary>
internal sealed class ItemSourceBinding : BaseNode {
    private static readonly StringValue2 className;
    private FlagPrototype source;
    public ItemSourceBinding(Context context, ExecutionAgent agent, ArrayFunctions functions, FunctionLibrary2 library) : base(context, agent, className) {
        owner = functions;
        // SetSource has to run before endBuffer is built, because endBuffer reads the field
        // through GetSource. If the order were reversed, endBuffer would hold null.
        SetSource(new FlagPrototype(context, agent, this, library));
        // startBuffer holds 0 and is Configurable. endBuffer holds the source object with every
        // attribute forbidden.
        startBuffer = new CellValue((Value)ValueFactory.Zero, BindingMode.Configurable);
        endBuffer = new CellValue((Value)GetSource(), BindingMode.AllForbidden);
    }
    static ItemSourceBinding() => className = new StringValue2(StringTable.GetString(620525959));
    internal FlagPrototype GetSource() {
        return source;
    }
    private void SetSource(FlagPrototype value) => source = value;
}
/// <summary>
/// Registers two read-write names for ChfTarget. Both keys also appear in MieRegistry and
/// KseRegistry.
/// </summary>
internal sealed class ChfRegistry : BaseFieldMapping {
    private static readonly System.Type targetType;
    static ChfRegistry() => targetType = typeof(ChfTarget);
    public override void RegisterMappings() {
        RegisterProperty(StringTable.GetString(619431210), BindingKind.ReadWrite);
        RegisterProperty(StringTable.GetString(618910524), BindingKind.ReadWrite);
    }
    public override System.Type GetTargetType() => targetType;
    protected override System.Type GetBaseType() => ObjectPrototype2.ObjectType;
}
/// <summary>
/// Builds a set of three non-enumerable properties: a fixed string, an empty string, and the
/// constructor passed into the constructor.
/// </summary>
internal sealed class ValueBindingDescriptor : BaseSetFunction {
    private readonly ReflectConstructor constructorFunction;
    internal ValueBindingDescriptor(Context context, ExecutionAgent agent, ReflectConstructor constructorFunction, GeneratorObject prototype) : base(context, agent) {
        this.constructorFunction = constructorFunction;
        owner = prototype;
    }
    protected override void RegisterMappings() {
        BindingTable properties = new BindingTable(3, false);
        properties[(PropertyKey)StringTable.GetString(619631852)] = new CellValue((Value)StringTable.GetString(620531049), BindingMode.NonEnumerable);
        properties[(PropertyKey)StringTable.GetString(619519523)] = new CellValue((Value)StringValue2.Empty, BindingMode.NonEnumerable);
        // Only this entry also carries EnumerableSet in addition to NonEnumerable.
        // ScriptFunctionTable uses the same key for its own constructor.
        properties[(PropertyKey)StringTable.GetString(618869798)] = new CellValue((Value)constructorFunction, BindingMode.NonEnumerable | BindingMode.EnumerableSet);
        SetProperties(properties);
    }
}
/// <summary>
/// Installs four methods, keyed by strings from the string table, plus a ToStringTag symbol. Three
/// of the methods settle and chain promises through PromiseOperations and species constructors. The
/// fourth entry is the constructor.
/// </summary>
internal sealed class ScriptFunctionTable : BaseSetFunction {
    private readonly PromiseBuiltins constructorFunction;
    internal ScriptFunctionTable(Context context, ExecutionAgent agent, PromiseBuiltins constructorFunction, FunctionLibrary2 prototype) : base(context, agent) {
        owner = prototype;
        this.constructorFunction = constructorFunction;
    }
    protected override void RegisterMappings() {
        BindingTable properties = new BindingTable(5, false);
        properties[(PropertyKey)StringTable.GetString(618869798)] = new CellValue((Value)constructorFunction, BindingMode.NonEnumerable | BindingMode.EnumerableSet);
        // Then is registered with a declared length of 2, matching the two handlers it reads from
        // arguments 0 and 1.
        properties[(PropertyKey)StringTable.GetString(620519934)] = new CellValue((Value)new NativeFunction(GetEngine(), StringTable.GetString(620519934), new System.Func<Value, Value[], Value>(Then), 2, BindingMode.Configurable), BindingMode.NonEnumerable);
        properties[(PropertyKey)StringTable.GetString(618867792)] = new CellValue((Value)new NativeFunction(GetEngine(), StringTable.GetString(618867792), new System.Func<Value, Value[], Value>((Value thisObject, Value[] arguments) => {
            // Looks up and invokes the method stored under Then's key on thisObject, rather than
            // calling Then directly. It passes undefined as the first handler and its own first
            // argument as the second. A receiver that replaces that method therefore has its
            // replacement used.
            return Globals.Invoke(thisObject, (Value)StringTable.GetString(620519934), new Value[]{Value.Undefined, ArgumentHelper.At(arguments, 0)});
        } ), 1, BindingMode.Configurable), BindingMode.NonEnumerable);
        // Finally is registered with a declared length of 1, for its single callback argument.
        properties[(PropertyKey)StringTable.GetString(618868166)] = new CellValue((Value)new NativeFunction(GetEngine(), StringTable.GetString(618868166), new System.Func<Value, Value[], Value>(Finally), 1, BindingMode.Configurable), BindingMode.NonEnumerable);
        SetProperties(properties);
        AttributeList symbols = new AttributeList(1);
        // The ToStringTag symbol is a Configurable string cell, set separately from the regular
        // properties through SetSymbols.
        symbols[AttributeKeys.ToStringTag] = new CellValue((Value)new StringValue2(StringTable.GetString(620525693)), BindingMode.Configurable);
        SetSymbols(symbols);
    }
    /// <summary>
    /// Requires thisObject to be a PromiseInstance and calls ThrowTypeError otherwise. It picks the
    /// constructor through SpeciesConstructor, using the intrinsic promise as the default. It then
    /// creates a capability from that constructor and lets PerformThen attach arguments 0 and 1 as
    /// handlers. The value PerformThen returns is the result.
    /// </summary>
    private Value Then(Value thisObject, Value[] arguments) {
        PromiseInstance promise = thisObject as PromiseInstance;
        if (promise == null) {
            Logger3.ThrowTypeError(Agent, StringTable.GetString(620519366));
        }
        ConstructorValue constructor = GeneratorObject.SpeciesConstructor(promise, Agent.GetIntrinsics().GetPromise());
        PromiseCapability capability = PromiseBuiltins.NewCapability(Globals, (Value)(object)constructor);
        return PromiseOperations.PerformThen(Globals, promise, ArgumentHelper.At(arguments, 0), ArgumentHelper.At(arguments, 1), capability);
    }
    /// <summary>
    /// Accepts any GeneratorObject, not only PromiseInstance, and delegates by invoking the method
    /// under Then's key on it, by name. The species constructor is resolved once and shared by both
    /// wrappers.
    /// </summary>
    private Value Finally(Value thisObject, Value[] arguments) {
        GeneratorObject promise = thisObject as GeneratorObject;
        if (promise == null) {
            Logger3.ThrowTypeError(Agent, StringTable.GetString(620519322));
        }
        ConstructorValue constructor = GeneratorObject.SpeciesConstructor(promise, Agent.GetIntrinsics().GetPromise());
        Value onFinally = ArgumentHelper.At(arguments, 0);
        Value thenFinally, catchFinally;
        // When onFinally is not a ChildElement, it is passed through unchanged as both handlers,
        // so no wrapping or capture happens.
        if (!(onFinally is ChildElement)) {
            thenFinally = onFinally;
            catchFinally = onFinally;
        } else {
            ChildElement callback = (ChildElement)onFinally;
            thenFinally = CreateThenFinally(callback, constructor);
            catchFinally = CreateCatchFinally(callback, constructor);
        }
        return Globals.Invoke(promise, (Value)StringTable.GetString(620519934), new Value[]{thenFinally, catchFinally});
    }
    /// <summary>
    /// Each call creates a new holder object, so every chained promise keeps its own callback and
    /// constructor. The returned function declares length 1 and has an empty name.
    /// </summary>
    private NativeFunction CreateThenFinally(ChildElement callback, ConstructorValue constructor) {
        ScriptFunctionTable.CallbackInvoker invoker = new ScriptFunctionTable.CallbackInvoker();
        invoker.callback = callback;
        invoker.parent = this;
        invoker.constructor = constructor;
        return new NativeFunction(Globals, string.Empty, new System.Func<Value, Value[], Value>(invoker.InvokeCaptured), 1, BindingMode.Configurable);
    }
    /// <summary>
    /// This is the rejection-side counterpart of CreateThenFinally. It uses the same capture
    /// pattern, but the wrapper rethrows the reason instead of returning a value.
    /// </summary>
    private NativeFunction CreateCatchFinally(ChildElement callback, ConstructorValue constructor) {
        ScriptFunctionTable.InvokeWrapper wrapper = new ScriptFunctionTable.InvokeWrapper();
        wrapper.callback = callback;
        wrapper.parent = this;
        wrapper.constructor = constructor;
        return new NativeFunction(Globals, string.Empty, new System.Func<Value, Value[], Value>(wrapper.InvokeAndWrap), 1, BindingMode.Configurable);
    }
    /// <summary>
    /// Holds a rejection reason so that a zero-argument native function can later throw it as a
    /// ScriptException.
    /// </summary>
    private sealed class ThrowingCall {
        internal Value reason;
        internal Value ThrowErrorCall(Value thisObject, Value[] arguments) {
            throw new ScriptException(reason);
        }
    }
    /// <summary>
    /// Holds a captured value and returns it whatever this value and arguments it is called with.
    /// </summary>
    private sealed class ResultPassthrough {
        internal Value value;
        internal Value ReturnCapturedValue(Value thisObject, Value[] arguments) {
            return value;
        }
    }
    /// <summary>
    /// Runs the callback with an undefined this and no arguments, so the callback never sees the
    /// reason. If the callback throws, the exception leaves InvokeAndWrap before anything is
    /// chained.
    /// </summary>
    private sealed class InvokeWrapper {
        internal ChildElement callback;
        internal ScriptFunctionTable parent;
        internal ConstructorValue constructor;
        internal Value InvokeAndWrap(Value thisObject, Value[] arguments) {
            ScriptFunctionTable.ThrowingCall thrower = new ScriptFunctionTable.ThrowingCall();
            thrower.reason = ArgumentHelper.At(arguments, 0);
            // The reason is captured in the step above, before the callback runs, so the callback
            // cannot change which value is rethrown.
            Value result = callback.Invoke(Value.Undefined, ArgumentHelper.Empty);
            // The callback's result is resolved through the species constructor. This lets a
            // thenable result be waited on before the reason is rethrown.
            Value promise = parent.Agent.GetIntrinsics().GetPromise().PromiseResolve((Value)(object)constructor, new Value[]{result});
            NativeFunction throwerFunction = new NativeFunction(parent.Globals, string.Empty, new System.Func<Value, Value[], Value>(thrower.ThrowErrorCall), 0, BindingMode.AllForbidden);
            // The thrower is passed as the only handler, so it runs when the resolved result
            // fulfills, and it then throws the original reason.
            return parent.Globals.Invoke(promise, (Value)StringTable.GetString(620519934), new Value[]{throwerFunction});
        }
    }
    private sealed class CallbackInvoker {
        internal ChildElement callback;
        internal ScriptFunctionTable parent;
        internal ConstructorValue constructor;
        internal Value InvokeCaptured(Value thisObject, Value[] arguments) {
            ScriptFunctionTable.ResultPassthrough passthrough = new ScriptFunctionTable.ResultPassthrough();
            passthrough.value = ArgumentHelper.At(arguments, 0);
            // As in InvokeWrapper, the callback is called with no arguments. The incoming value is
            // kept in passthrough and handed back once the resolved result fulfills.
            Value result = callback.Invoke(Value.Undefined, ArgumentHelper.Empty);
            Value promise = parent.Agent.GetIntrinsics().GetPromise().PromiseResolve((Value)(object)constructor, new Value[]{result});
            NativeFunction valueFunction = new NativeFunction(parent.Globals, string.Empty, new System.Func<Value, Value[], Value>(passthrough.ReturnCapturedValue), 0, BindingMode.AllForbidden);
            return parent.Globals.Invoke(promise, (Value)StringTable.GetString(620519934), new Value[]{valueFunction});
        }
    }
}
/// <summary>
/// Has the same shape as ItemSourceBinding but owns a SourceRegistration. SetSource again has to
/// run before endBuffer is built, so that endBuffer does not capture null.
/// </summary>
internal sealed class SourceBinding : BaseNode {
    private static readonly StringValue2 className;
    private SourceRegistration source;
    public SourceBinding(Context context, ExecutionAgent agent, ArrayFunctions functions, FunctionLibrary2 library) : base(context, agent, className) {
        owner = functions;
        SetSource(new SourceRegistration(context, agent, this, library));
        startBuffer = new CellValue((Value)ValueFactory.Zero, BindingMode.Configurable);
        endBuffer = new CellValue((Value)GetSource(), BindingMode.AllForbidden);
    }
    static SourceBinding() => className = new StringValue2(StringTable.GetString(620525841));
    internal SourceRegistration GetSource() {
        return source;
    }
    private void SetSource(SourceRegistration value) => source = value;
}
/// <summary>
/// Exposes a DraneZo.Forms.Field to scripts. Reads, writes and method calls arrive at
/// InvokeProperty as a name, and the name is matched against string-table entries in sequence. The
/// first match wins, and any unmatched name yields undefined.
/// </summary>
internal class FieldPropertyAccessor : BaseColorMap {
    private static readonly System.Type targetType;
    /// <summary>
    /// Each accessor instance creates its own NumberFormatter and PercentFormatter in its
    /// constructor.
    /// </summary>
    private readonly NumberFormatter numberFormatter;
    private readonly PercentFormatter percentFormatter;
    public FieldPropertyAccessor() {
        numberFormatter = new NumberFormatter();
        percentFormatter = new PercentFormatter();
    }
    static FieldPropertyAccessor() => targetType = typeof(DraneZo.Forms.Field);
    /// <summary>
    /// Registers five properties (two read-write, then three write-only), four methods, three more
    /// read-write properties, and a final method.
    /// </summary>
    public override void RegisterMappings() {
        RegisterProperty(StringTable.GetString(619642690), BindingKind.ReadWrite);
        RegisterProperty(StringTable.GetString(619062209), BindingKind.ReadWrite);
        RegisterProperty(StringTable.GetString(619062224), BindingKind.Write);
        RegisterProperty(StringTable.GetString(619444344), BindingKind.Write);
        RegisterProperty(StringTable.GetString(619619423), BindingKind.Write);
        RegisterMethod(StringTable.GetString(619062176));
        RegisterMethod(StringTable.GetString(619062198));
        RegisterMethod(StringTable.GetString(619062173));
        RegisterMethod(StringTable.GetString(619062115));
        RegisterProperty(StringTable.GetString(619361832), BindingKind.ReadWrite);
        RegisterProperty(StringTable.GetString(619062130), BindingKind.ReadWrite);
        RegisterProperty(StringTable.GetString(619062082), BindingKind.ReadWrite);
        RegisterMethod(StringTable.GetString(619062098));
    }
    public override System.Type GetTargetType() => targetType;
    protected override Attribute InvokeProperty(string name, Attribute target, Attribute[] arguments) {
        // The target is cast to Field before the name is checked, so a target of any other type
        // throws InvalidCastException even when name is null.
        DraneZo.Forms.Field field = (DraneZo.Forms.Field)target.GetTarget();
        if (name == null) {
            return CreateUndefined();
        }
        if (name == StringTable.GetString(619062053)) {
            // Returns undefined when the engine dictionary lacks the key or when its entry has no
            // PDF string form. Otherwise it returns the extracted text.
            if (!field.GetEngineDictionary().ContainsKey(StringTable.GetString(619087687)) || field.GetEngineDictionary()[StringTable.GetString(619087687)].ToPdfString() == null) {
                return CreateUndefined();
            }
            return CreateString(field.GetEngineDictionary()[StringTable.GetString(619087687)].ToPdfString().ExtractText());
        }
        if (name == StringTable.GetString(619062028)) {
            // Requires at least one argument. It stores the argument's string form as a new
            // PdfStringObject owned by the field's engine object, replacing any existing entry
            // under that key.
            field.GetEngineDictionary().AddOrUpdate(StringTable.GetString(619087687), new PdfStringObject((PdfObjectOwner)field.GetEngineObject(), arguments[0].ToString()));
            return CreateUndefined();
        }
        if (name == StringTable.GetString(619062115)) {
            // The array is sized from field.Count and filled by enumerating the field. Each child
            // is wrapped using its runtime type, so subclasses keep their own mappings.
            Attribute[] children = new Attribute[field.Count];
            int index = 0;
            foreach (DraneZo.Forms.Field child in field) children[index++] = WrapObject(child, child.GetType());
            return CreateArray(children);
        }
        if (name == StringTable.GetString(619062176)) {
            // Reads arguments 0, 1, 2, 4 and 5, so the call needs at least six arguments or
            // indexing throws. The boolean is true only when argument 5's string form equals one
            // fixed table string.
            string formattedNumber = numberFormatter.Format(arguments[0].ToInteger(), arguments[1].ToInteger(), arguments[2].ToInteger(), arguments[4].ToString(), arguments[5].ToString() == StringTable.GetString(619596592), FieldText.GetText(field));
            return CreateString(formattedNumber);
        }
        if (name == StringTable.GetString(619062198)) {
            bool withSeparator = false;
            // With fewer than three arguments, the separator flag stays false. Two arguments are
            // always required.
            if (arguments.Length >= 3) withSeparator = arguments[2].ToString() == StringTable.GetString(619596592);
            string formattedPercent = percentFormatter.Format(arguments[0].ToInteger(), arguments[1].ToInteger(), withSeparator, FieldText.GetText(field));
            return CreateString(formattedPercent);
        }
        if (name == StringTable.GetString(619062173)) {
            string format = arguments[0].ToString();
            string text = FieldText.GetText(field);
            // The format string comes from argument 0, and the text to format is the field's
            // current text from FieldText.
            string formattedDate = DateFormatter.Format(format, text);
            return CreateString(formattedDate);
        }
        if (name == StringTable.GetString(619063176)) {
            string value = FieldText.GetText(field);
            // A null text gives an empty string. Text that parses as a number under invariant
            // culture gives a number, and any other text comes back as a string.
            if ((object)value == null) return CreateString(string.Empty);
            double number = 0d;
            // NumberStyles.Number permits thousands separators and a decimal point but not
            // exponents. For example, "1,234.5" becomes 1234.5, while "1e3" fails to parse and is
            // returned as the string "1e3".
            if (double.TryParse(value, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out number)) return CreateNumber(number);
            return CreateString(value);
        }
        if (name == StringTable.GetString(619063192)) {
            // When argument 0's type name equals a fixed table string, the field value is set to
            // empty. Otherwise it is set to the argument's string form.
            field.Value = arguments[0].GetTypeName() == StringTable.GetString(619352626) ? string.Empty : arguments[0].ToString();
            return CreateUndefined();
        }
        if (name == StringTable.GetString(619062035)) {
            return CreateNumber(field.DefaultAppearance.FontSize);
        }
        if (name == StringTable.GetString(619061478)) {
            field.DefaultAppearance.FontSize = arguments[0].ToNumber();
            // UpdateAppearance is called after the new size is stored, so it runs with the new
            // value.
            field.UpdateAppearance();
            return CreateUndefined();
        }
        if (name == StringTable.GetString(619062098)) {
            // Only checkbox fields report their Exportable flag. Any other field type gets
            // undefined.
            if ((object)field is DraneZo.Forms.CheckboxField) return CreateBoolean(field.Exportable);
            return CreateUndefined();
        }
        if (name == StringTable.GetString(619061449)) {
            string alignment = arguments[0].ToString();
            // Three alignment strings are recognised. Any other string leaves HorizontalAlignment
            // unchanged and still returns undefined.
            if (alignment == StringTable.GetString(619612936)) {
                field.HorizontalAlignment = DraneZo.HorizontalAlignment.Center;
            } else if (alignment == StringTable.GetString(619619807)) {
                field.HorizontalAlignment = DraneZo.HorizontalAlignment.Left;
            } else if (alignment == StringTable.GetString(619613339)) {
                field.HorizontalAlignment = DraneZo.HorizontalAlignment.Right;
            }
            return CreateUndefined();
        }
        if (name == StringTable.GetString(619061469)) {
            field.ReadOnly = arguments[0].ToBoolean();
            return CreateUndefined();
        }
        if (name == StringTable.GetString(619061361)) {
            // The number is truncated to int, so 2.9 acts as 2. Codes 2 and 3 set flags and 1 and
            // 4 clear them; any other code changes nothing. Code 1 clears Hidden and NoView and
            // sets Print.
            switch ((int)arguments[0].ToNumber()) {
            case 2:
                field.Flags |= DraneZo.Annotations.AnnotationFlags.Hidden;
                break;
            case 4:
                field.Flags &= ~DraneZo.Annotations.AnnotationFlags.Print;
                break;
            case 3:
                field.Flags |= DraneZo.Annotations.AnnotationFlags.NoView;
                break;
            case 1:
                field.Flags &= ~(DraneZo.Annotations.AnnotationFlags.Hidden | DraneZo.Annotations.AnnotationFlags.NoView);
                field.Flags |= DraneZo.Annotations.AnnotationFlags.Print;
                break;
            }
            return CreateUndefined();
        }
        if (name == StringTable.GetString(619061409)) {
            // ToArgb packs alpha into the top byte, so opaque colors come out negative. For
            // example, opaque white is 0xFFFFFFFF, which is -1.
            return CreateNumber(field.Characteristics.Background.ToArgb());
        }
        if (name == StringTable.GetString(619061429)) {
            // The number is truncated to int, and FromArgb(int) takes alpha from its top byte. For
            // example, 16711680 (0x00FF0000) has alpha 0 and red 255, so the field is hidden as
            // well as colored.
            System.Drawing.Color background = System.Drawing.Color.FromArgb((int)arguments[0].ToNumber());
            if (background.A == 0) field.Flags |= DraneZo.Annotations.AnnotationFlags.Hidden;
            // Rebuilding the color from its four components yields an unnamed Color with the same
            // values as the one decoded from the number.
            field.Characteristics.Background = System.Drawing.Color.FromArgb(background.A, background.R, background.G, background.B);
            return CreateUndefined();
        }
        if (name == StringTable.GetString(619061401)) {
            // The field color is converted to RGB first, and that result is packed with ToArgb.
            return CreateNumber(field.Color.ToRgb().ToArgb());
        }
        if (name == StringTable.GetString(619061357)) {
            System.Drawing.Color color = System.Drawing.Color.FromArgb((int)arguments[0].ToNumber());
            // Uses the same alpha-zero rule as the background setter: an alpha of 0 also sets the
            // Hidden flag. The value is then stored as a DraneZo.Color.
            if (color.A == 0) field.Flags |= DraneZo.Annotations.AnnotationFlags.Hidden;
            field.Color = DraneZo.Color.FromArgb(color.A, color.R, color.G, color.B);
            return CreateUndefined();
        }
        return CreateUndefined();
    }
}
/// <summary>
/// Registers two read-write names for MifTarget and reports ObjectPrototype2.ObjectType as its
/// base.
/// </summary>
internal sealed class MifRegistry : BaseFieldMapping {
    private static readonly System.Type targetType;
    static MifRegistry() => targetType = typeof(MifTarget);
    public override void RegisterMappings() {
        RegisterProperty(StringTable.GetString(619042252), BindingKind.ReadWrite);
        RegisterProperty(StringTable.GetString(619045770), BindingKind.ReadWrite);
    }
    public override System.Type GetTargetType() => targetType;
    protected override System.Type GetBaseType() => ObjectPrototype2.ObjectType;
}
/// <summary>
/// Builds an object whose properties reference nine bindings taken from the agent's intrinsics,
/// plus a native function and a ToStringTag symbol.
/// </summary>
internal sealed class ArgumentBindingSet : GeneratorObject {
    private readonly ExecutionAgent agent;
    internal ArgumentBindingSet(Context context, ExecutionAgent agent, FunctionLibrary2 prototype) : base(context) {
        this.agent = agent;
        owner = prototype;
    }
    protected override void RegisterMappings() {
        BindingTable properties = new BindingTable(10, false);
        // Each of the nine intrinsic entries is built with the flags (false, false, true). The
        // ItemSourceBinding and SourceBinding entries use the same keys as those classes' own
        // class names.
        properties[(PropertyKey)StringTable.GetString(620525988)] = new CellValue((Value)agent.GetIntrinsics().GetFirstBinding(), false, false, true);
        properties[(PropertyKey)StringTable.GetString(620525959)] = new CellValue((Value)agent.GetIntrinsics().GetItemSourceBinding(), false, false, true);
        properties[(PropertyKey)StringTable.GetString(620525942)] = new CellValue((Value)agent.GetIntrinsics().GetThirdBinding(), false, false, true);
        properties[(PropertyKey)StringTable.GetString(620525857)] = new CellValue((Value)agent.GetIntrinsics().GetFourthBinding(), false, false, true);
        properties[(PropertyKey)StringTable.GetString(620525874)] = new CellValue((Value)agent.GetIntrinsics().GetFifthBinding(), false, false, true);
        properties[(PropertyKey)StringTable.GetString(619064395)] = new CellValue((Value)agent.GetIntrinsics().GetSixthBinding(), false, false, true);
        properties[(PropertyKey)StringTable.GetString(620525839)] = new CellValue((Value)agent.GetIntrinsics().GetSeventhBinding(), false, false, true);
        properties[(PropertyKey)StringTable.GetString(620525841)] = new CellValue((Value)agent.GetIntrinsics().GetSourceBinding(), false, false, true);
        properties[(PropertyKey)StringTable.GetString(620521210)] = new CellValue((Value)agent.GetIntrinsics().GetNinthBinding(), false, false, true);
        // This entry differs from the nine before it only in its first flag, which is true.
        properties[(PropertyKey)StringTable.GetString(620521162)] = new CellValue((Value)new NativeFunction(GetEngine(), StringTable.GetString(620521162), new System.Func<Value, Value[], Value>(CreatePageSlot), 1, BindingMode.Configurable), true, false, true);
        SetProperties(properties);
        AttributeList symbols = new AttributeList(1);
        symbols[AttributeKeys.ToStringTag] = new CellValue((Value)StringTable.GetString(620521173), BindingMode.Configurable);
        SetSymbols(symbols);
    }
    /// <summary>
    /// Ignores its receiver and arguments. Each call returns a new PageSlot built with two zero
    /// values.
    /// </summary>
    private Value CreatePageSlot(Value thisObject, Value[] arguments) {
        return new PageSlot(Globals, 0u, 0u);
    }
}
internal sealed partial class NullableUintSource : BaseNode {
    private static readonly StringValue2 className;
    private ByteBufferPrototype source;
    internal NullableUintSource(Context context, ExecutionAgent agent, ArrayFunctions functions, FunctionLibrary2 library) : base(context, agent, className) {
        owner = functions;
        SetSource(new ByteBufferPrototype(context, this, library));
        startBuffer = new CellValue((Value)1, BindingMode.Configurable);
        endBuffer = new CellValue((Value)GetSource(), BindingMode.AllForbidden);
    }
    static NullableUintSource() => className = new StringValue2(StringTable.GetString(619364708));
    private ByteBufferPrototype GetSource() {
        return source;
    }
    private void SetSource(ByteBufferPrototype value) => source = value;
    protected override void RegisterMappings() {
        BindingTable properties = new BindingTable(1, false);
        // Registers IsView with a declared length of 1, wrapped in a non-enumerable cell.
        properties[(PropertyKey)StringTable.GetString(620529810)] = new CellValue(new CellValue((Value)new NativeFunction(GetEngine(), StringTable.GetString(620529810), new System.Func<Value, Value[], Value>(IsView), 1, BindingMode.Configurable), BindingMode.NonEnumerable));
        SetProperties(properties);
        AttributeList symbols = new AttributeList(1);
        // The species symbol is set with a descriptor whose first slot is the GetSpecies function
        // and whose second slot is undefined. The descriptor is Configurable.
        symbols[AttributeKeys.Species] = new PropertyDescriptor((Value)new NativeFunction(GetEngine(), StringTable.GetString(620531033), new System.Func<Value, Value[], Value>(GetSpecies), 0, BindingMode.Configurable), Value.Undefined, BindingMode.Configurable);
        SetSymbols(symbols);
    }
    private static Value IsView(Value thisObject, Value[] arguments) {
        Value argument = ArgumentHelper.At(arguments, 0);
        // Returns true only when the argument is a StreamWrapper or a ViewObject. The bool
        // converts to a Value implicitly.
        return (Value)(argument is StreamWrapper || argument is ViewObject);
    }
    private static Value GetSpecies(Value thisObject, Value[] arguments) {
        // Returns the receiver unchanged, so the species lookup yields whatever constructor it is
        // read from.
        return thisObject;
    }
    public override GeneratorObject Construct(Value[] arguments, Value newTarget) {
        // Calls ThrowTypeError with no message when newTarget is undefined.
        if (Comparer.IsUndefined(newTarget)) Logger3.ThrowTypeError(NodeAgent, null);
        Value length = ArgumentHelper.At(arguments, 0);
        Value options = ArgumentHelper.At(arguments, 1);
        // The length comes from argument 0 through NumberMath.ToIndex. The options in argument 1
        // give an optional maximum length, which stays null when ToOptionalLength yields none.
        uint byteLength = NumberMath.ToIndex(NodeAgent, length);
        System.Nullable<uint> maxByteLength = Comparer.ToOptionalLength(options);
        TypedArrayObject instance = CreateInstance(newTarget, byteLength, maxByteLength);
        return instance;
    }
    private static TypedArrayObject CreateBuffer(Context context, ExecutionAgent agent, System.Tuple<System.Nullable<uint>> state) {
        // Builds the buffer from only the nullable maximum carried in the tuple. The context is
        // passed through, and the agent parameter is not used.
        return new TypedArrayObject(context, state.Item1);
    }
    private static GeneratorObject GetPrototypeFromFrame(Frame frame) {
        // Fetches the prototype that the frame's NullableUintSource created in its constructor.
        return frame.GetNullableUintSource().GetSource();
    }
}
/// <summary>
/// Exposes four read-only names on NumericConstantSet. Lookups are answered with fixed numbers.
/// </summary>
internal sealed class NumericLiteralAccessor : BaseColorMap {
    private static readonly System.Type targetType;
    static NumericLiteralAccessor() => targetType = typeof(NumericConstantSet);
    public override void RegisterMappings() {
        RegisterProperty(StringTable.GetString(619507436), BindingKind.Read);
        RegisterProperty(StringTable.GetString(619599118), BindingKind.Read);
        RegisterProperty(StringTable.GetString(619062807), BindingKind.Read);
        RegisterProperty(StringTable.GetString(619063269), BindingKind.Read);
    }
    public override System.Type GetTargetType() => targetType;
    protected override Attribute InvokeProperty(string name, Attribute target, Attribute[] arguments) {
        // Four names map to 3, 2, 1 and 4. Any other name, including null, yields 0.
        if (name == StringTable.GetString(619063282)) return CreateNumber(3d);
        if (name == StringTable.GetString(619063235)) return CreateNumber(2d);
        if (name == StringTable.GetString(619063252)) return CreateNumber(1d);
        if (name == StringTable.GetString(619063206)) return CreateNumber(4d);
        return CreateNumber(0d);
    }
}
/// <summary>
/// A shape that keeps a reference to a ContainerElement and takes part in visitor traversal.
/// </summary>
internal sealed class ContentElement : BaseShape {
    private ContainerElement container;
    internal override void Accept(ShapeVisitor visitor) {
        // The visitor always sees VisitStart, then the attributes, then the children, and finally
        // VisitEnd. Visitors can rely on this nesting.
        visitor.VisitStart(this);
        AcceptAttributes(visitor);
        base.AcceptChildren(visitor);
        visitor.VisitEnd(this);
    }
    public ContainerElement GetContainer() {
        return container;
    }
    public void SetContainer(ContainerElement value) => container = value;
    public ContentElement Duplicate() {
        // Performs a deep clone into the same Document, passing null and -1 for the remaining
        // CloneNode arguments. The result is cast back to ContentElement.
        return (ContentElement)CloneNode(true, Document, (ReportElementBase)null, -1);
    }
    internal override void CopyFrom(AnchorBase source) {
        ContentElement other = (ContentElement)source;
        // Only the reference is copied, so the clone and the source share one container object.
        // The source must be a ContentElement or the cast throws.
        container = other.container;
        base.CopyFrom(source);
    }
}
/// <summary>
/// Registers six read-write names for KseTarget. It also rewrites two property names before handing
/// them to the base lookup.
/// </summary>
internal sealed class KseRegistry : BaseFieldMapping {
    private static readonly System.Type targetType;
    static KseRegistry() => targetType = typeof(KseTarget);
    public override void RegisterMappings() {
        RegisterProperty(StringTable.GetString(619462842), BindingKind.ReadWrite);
        RegisterProperty(StringTable.GetString(618906528), BindingKind.ReadWrite);
        RegisterProperty(StringTable.GetString(618906548), BindingKind.ReadWrite);
        RegisterProperty(StringTable.GetString(618910474), BindingKind.ReadWrite);
        RegisterProperty(StringTable.GetString(619431210), BindingKind.ReadWrite);
        RegisterProperty(StringTable.GetString(618910524), BindingKind.ReadWrite);
    }
    public override System.Type GetTargetType() => targetType;
    protected override System.Type GetBaseType() => ObjectPrototype2.ObjectType;
    protected override Attribute InvokeProperty(string name, Attribute target, Attribute[] arguments) {
        // When the name equals either of two table strings, a fixed suffix from the string table
        // is appended before lookup. Every other name reaches the base class unchanged.
        if (name == StringTable.GetString(620727327) || name == StringTable.GetString(620727791)) name += StringTable.GetString(620727807);
        return base.InvokeProperty(name, target, arguments);
    }
}
