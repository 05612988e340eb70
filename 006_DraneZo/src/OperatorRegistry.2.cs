/*
 * Builds a prototype object whose native functions read and write typed values at byte positions
 * inside a ByteRangeRecord view over a TypedBuffer. RegisterOperators fills a property table with
 * three accessors, a constructor link and a get and set method for each TypedArrayKind it lists,
 * then adds one symbol-keyed entry. Every get method funnels into GetViewValue and every set
 * method into SetViewValue; they differ only in the kind, the argument positions and the
 * endianness flag they pass. Both shared paths check the receiver, convert the index, ensure the
 * buffer is allocated, check bounds against the view's ByteCount and address the buffer at index
 * plus the view's Length. The stored reference accompanies every conversion and error call.
 */
using System;

internal sealed class OperatorRegistry : ResultValue2
{
    /// <summary>
    /// Passed to ValueConverter and ErrorReporter on every call, so conversions and thrown errors
    /// carry this reference.
    /// </summary>
    private readonly CellReference reference;
    /// <summary>
    /// Installed unchanged under constructorKey with ValueKind2.Constructor; nothing else here
    /// reads it.
    /// </summary>
    private readonly ParserFactoryBase constructorObject;

    internal OperatorRegistry(EvaluationContext2 context, CellReference reference, ParserFactoryBase constructorObject, ObjectPrototype prototype)
        : base(context)
    {
        // RegisterOperators reads constructorObject and every native method reads reference, so
        // both must hold their values before either runs.
        this.Prototype = prototype;
        this.reference = reference;
        this.constructorObject = constructorObject;
    }

    protected override void RegisterOperators()
    {
        // Keys come from the string table by numeric id. For each get and set method, the same id
        // is used again below as the native function's name, so the key and the function name stay
        // paired.
        SymbolKey bufferKey = (SymbolKey)StringTable2.GetString2(2122286346);
        SymbolKey byteLengthKey = (SymbolKey)StringTable2.GetString2(2122041812);
        SymbolKey byteOffsetKey = (SymbolKey)StringTable2.GetString2(2122040700);
        SymbolKey constructorKey = (SymbolKey)StringTable2.GetString2(2121420413);
        SymbolKey getBigInt64Key = (SymbolKey)StringTable2.GetString2(2121109035);
        SymbolKey getBigUint64Key = (SymbolKey)StringTable2.GetString2(2121109021);
        SymbolKey getFloat32Key = (SymbolKey)StringTable2.GetString2(2121109104);
        SymbolKey getFloat64Key = (SymbolKey)StringTable2.GetString2(2121109089);
        SymbolKey getInt8Key = (SymbolKey)StringTable2.GetString2(2121109074);
        SymbolKey getInt16Key = (SymbolKey)StringTable2.GetString2(2121109056);
        // Capacity 24 equals the number of entries added below: three accessors, the constructor
        // and twenty get and set methods.
        FunctionTable properties = new FunctionTable(24, false);
        // Accessor entries are Bindings that pair a native getter with ScriptValue.Undefined. The
        // getter's integer argument is 0 here, against 1 for each get method and 2 for each set
        // method.
        properties[bufferKey] = new Binding((ScriptValue)new NativeFunction(this.Engine, StringTable2.GetString2(2121109445), new Func<ScriptValue, ScriptValue[], ScriptValue>(this.GetBuffer), 0, ValueKind2.Configurable), ScriptValue.Undefined, ValueKind2.Configurable);
        properties[byteLengthKey] = new Binding((ScriptValue)new NativeFunction(this.Engine, StringTable2.GetString2(2121108911), new Func<ScriptValue, ScriptValue[], ScriptValue>(this.GetByteLength), 0, ValueKind2.Configurable), ScriptValue.Undefined, ValueKind2.Configurable);
        properties[byteOffsetKey] = new Binding((ScriptValue)new NativeFunction(this.GetRealm(), StringTable2.GetString2(2121109046), new Func<ScriptValue, ScriptValue[], ScriptValue>(this.GetByteOffset), 0, ValueKind2.Configurable), ScriptValue.Undefined, ValueKind2.Configurable);
        // The constructor entry is a plain value wrapped as ValueKind2.Constructor, not a native
        // function.
        properties[constructorKey] = new ValueWrapper2((ScriptValue)this.constructorObject, ValueKind2.Constructor);
        properties[getBigInt64Key] = new ValueWrapper2((ScriptValue)new NativeFunction(this.GetRealm(), StringTable2.GetString2(2121109035), new Func<ScriptValue, ScriptValue[], ScriptValue>(this.GetBigInt64), 1, ValueKind2.Configurable), ValueKind2.Method);
        properties[getBigUint64Key] = new ValueWrapper2((ScriptValue)new NativeFunction(this.GetRealm(), StringTable2.GetString2(2121109021), new Func<ScriptValue, ScriptValue[], ScriptValue>(this.GetBigUint64), 1, ValueKind2.Configurable), ValueKind2.Method);
        // A lambda stands in for a named method. args[0] is the index and args[1] the
        // little-endian flag, which defaults to False when absent.
        properties[getFloat32Key] = new ValueWrapper2((ScriptValue)new NativeFunction(this.GetRealm(), StringTable2.GetString2(2121109104), new Func<ScriptValue, ScriptValue[], ScriptValue>((thisValue, args) => this.GetViewValue(thisValue, ValueArrayExtensions.GetOrDefault(args, 0), ValueArrayExtensions.GetOrDefault(args, 1, (ScriptValue)BooleanValue.False), TypedArrayKind.Float32)), 1, ValueKind2.Configurable), ValueKind2.Method);
        properties[getFloat64Key] = new ValueWrapper2((ScriptValue)new NativeFunction(this.GetRealm(), StringTable2.GetString2(2121109089), new Func<ScriptValue, ScriptValue[], ScriptValue>(this.GetFloat64), 1, ValueKind2.Configurable), ValueKind2.Method);
        // For Int8 the caller's second argument is never read, because BooleanValue.True is always
        // passed as the flag; getUint8, setInt8 and setUint8 do the same.
        properties[getInt8Key] = new ValueWrapper2((ScriptValue)new NativeFunction(this.GetRealm(), StringTable2.GetString2(2121109074), new Func<ScriptValue, ScriptValue[], ScriptValue>((thisValue, args) => this.GetViewValue(thisValue, ValueArrayExtensions.GetOrDefault(args, 0), BooleanValue.True, TypedArrayKind.Int8)), 1, ValueKind2.Configurable), ValueKind2.Method);
        properties[getInt16Key] = new ValueWrapper2((ScriptValue)new NativeFunction(this.GetRealm(), StringTable2.GetString2(2121109056), new Func<ScriptValue, ScriptValue[], ScriptValue>((thisValue, args) => this.GetViewValue(thisValue, ValueArrayExtensions.GetOrDefault(args, 0), ValueArrayExtensions.GetOrDefault(args, 1, (ScriptValue)BooleanValue.False), TypedArrayKind.Int16)), 1, ValueKind2.Configurable), ValueKind2.Method);
        SymbolKey getInt32Key = (SymbolKey)StringTable2.GetString2(2121109071);
        properties[getInt32Key] = new ValueWrapper2((ScriptValue)new NativeFunction(this.GetRealm(), StringTable2.GetString2(2121109071), new Func<ScriptValue, ScriptValue[], ScriptValue>(this.GetInt32), 1, ValueKind2.Configurable), ValueKind2.Method);
        SymbolKey getUint8Key = (SymbolKey)StringTable2.GetString2(2121109182);
        properties[getUint8Key] = new ValueWrapper2((ScriptValue)new NativeFunction(this.GetRealm(), StringTable2.GetString2(2121109182), new Func<ScriptValue, ScriptValue[], ScriptValue>((thisValue, args) => this.GetViewValue(thisValue, ValueArrayExtensions.GetOrDefault(args, 0), BooleanValue.True, TypedArrayKind.Uint8)), 1, ValueKind2.Configurable), ValueKind2.Method);
        SymbolKey getUint16Key = (SymbolKey)StringTable2.GetString2(2121109165);
        properties[getUint16Key] = new ValueWrapper2((ScriptValue)new NativeFunction(this.GetRealm(), StringTable2.GetString2(2121109165), new Func<ScriptValue, ScriptValue[], ScriptValue>(this.GetUint16), 1, ValueKind2.Configurable), ValueKind2.Method);
        SymbolKey getUint32Key = (SymbolKey)StringTable2.GetString2(2121109149);
        properties[getUint32Key] = new ValueWrapper2((ScriptValue)new NativeFunction(this.GetRealm(), StringTable2.GetString2(2121109149), new Func<ScriptValue, ScriptValue[], ScriptValue>(this.GetUint32), 1, ValueKind2.Configurable), ValueKind2.Method);
        SymbolKey setBigInt64Key = (SymbolKey)StringTable2.GetString2(2121109133);
        properties[setBigInt64Key] = new ValueWrapper2((ScriptValue)new NativeFunction(this.GetRealm(), StringTable2.GetString2(2121109133), new Func<ScriptValue, ScriptValue[], ScriptValue>(this.SetBigInt64), 2, ValueKind2.Configurable), ValueKind2.Method);
        SymbolKey setBigUint64Key = (SymbolKey)StringTable2.GetString2(2121109247);
        properties[setBigUint64Key] = new ValueWrapper2((ScriptValue)new NativeFunction(this.GetRealm(), StringTable2.GetString2(2121109247), new Func<ScriptValue, ScriptValue[], ScriptValue>(this.SetBigUint64), 2, ValueKind2.Configurable), ValueKind2.Method);
        SymbolKey setFloat32Key = (SymbolKey)StringTable2.GetString2(2121109202);
        properties[setFloat32Key] = new ValueWrapper2((ScriptValue)new NativeFunction(this.GetRealm(), StringTable2.GetString2(2121109202), new Func<ScriptValue, ScriptValue[], ScriptValue>(this.SetFloat32), 2, ValueKind2.Configurable), ValueKind2.Method);
        SymbolKey setFloat64Key = (SymbolKey)StringTable2.GetString2(2121109187);
        properties[setFloat64Key] = new ValueWrapper2((ScriptValue)new NativeFunction(this.GetRealm(), StringTable2.GetString2(2121109187), new Func<ScriptValue, ScriptValue[], ScriptValue>(this.SetFloat64), 2, ValueKind2.Configurable), ValueKind2.Method);
        SymbolKey setInt8Key = (SymbolKey)StringTable2.GetString2(2121105716);
        // Setters take args[0] as the index and args[1] as the value. This one fixes the flag to
        // True and never reads args[2].
        properties[setInt8Key] = new ValueWrapper2((ScriptValue)new NativeFunction(this.GetRealm(), StringTable2.GetString2(2121105716), new Func<ScriptValue, ScriptValue[], ScriptValue>((thisValue, args) => this.SetViewValue(thisValue, ValueArrayExtensions.GetOrDefault(args, 0), BooleanValue.True, TypedArrayKind.Int8, ValueArrayExtensions.GetOrDefault(args, 1))), 2, ValueKind2.Configurable), ValueKind2.Method);
        SymbolKey setInt16Key = (SymbolKey)StringTable2.GetString2(2121105698);
        properties[setInt16Key] = new ValueWrapper2((ScriptValue)new NativeFunction(this.GetRealm(), StringTable2.GetString2(2121105698), new Func<ScriptValue, ScriptValue[], ScriptValue>(this.SetInt16), 2, ValueKind2.Configurable), ValueKind2.Method);
        SymbolKey setInt32Key = (SymbolKey)StringTable2.GetString2(2121105681);
        // For setters args[2] is the flag and defaults to False, so a call with only an index and
        // a value passes False.
        properties[setInt32Key] = new ValueWrapper2((ScriptValue)new NativeFunction(this.GetRealm(), StringTable2.GetString2(2121105681), new Func<ScriptValue, ScriptValue[], ScriptValue>((thisValue, args) => this.SetViewValue(thisValue, ValueArrayExtensions.GetOrDefault(args, 0), ValueArrayExtensions.GetOrDefault(args, 2, (ScriptValue)BooleanValue.False), TypedArrayKind.Int32, ValueArrayExtensions.GetOrDefault(args, 1))), 2, ValueKind2.Configurable), ValueKind2.Method);
        SymbolKey setUint8Key = (SymbolKey)StringTable2.GetString2(2121105664);
        properties[setUint8Key] = new ValueWrapper2((ScriptValue)new NativeFunction(this.GetRealm(), StringTable2.GetString2(2121105664), new Func<ScriptValue, ScriptValue[], ScriptValue>(this.SetUint8), 2, ValueKind2.Configurable), ValueKind2.Method);
        SymbolKey setUint16Key = (SymbolKey)StringTable2.GetString2(2121105679);
        properties[setUint16Key] = new ValueWrapper2((ScriptValue)new NativeFunction(this.GetRealm(), StringTable2.GetString2(2121105679), new Func<ScriptValue, ScriptValue[], ScriptValue>((thisValue, args) => this.SetViewValue(thisValue, ValueArrayExtensions.GetOrDefault(args, 0), ValueArrayExtensions.GetOrDefault(args, 2, (ScriptValue)BooleanValue.False), TypedArrayKind.Uint16, ValueArrayExtensions.GetOrDefault(args, 1))), 2, ValueKind2.Configurable), ValueKind2.Method);
        SymbolKey setUint32Key = (SymbolKey)StringTable2.GetString2(2121105791);
        properties[setUint32Key] = new ValueWrapper2((ScriptValue)new NativeFunction(this.GetRealm(), StringTable2.GetString2(2121105791), new Func<ScriptValue, ScriptValue[], ScriptValue>(this.SetUint32), 2, ValueKind2.Configurable), ValueKind2.Method);
        // Installs the string-keyed table; the symbol table is built and installed separately just
        // after.
        this.SetProperties(properties);
        // The symbol table's single entry sits under Keys2.ToStringTag, holds a string from the
        // table and is marked Configurable.
        ArgumentSet symbols = new ArgumentSet(1)
        {
            [Keys2.ToStringTag] = new ValueWrapper2((ScriptValue)StringTable2.GetString2(2121109291), ValueKind2.Configurable)
        };
        this.SetSymbols(symbols);
    }

    /// <summary>
    /// Accessor that returns the view's Target buffer itself once the receiver is confirmed to be a
    /// ByteRangeRecord.
    /// </summary>
    private ScriptValue GetBuffer(ScriptValue thisValue, ScriptValue[] arguments)
    {
        ByteRangeRecord view = thisValue as ByteRangeRecord;
        // view is dereferenced right after this check, so the code depends on ThrowTypeError not
        // returning. When thisValue is null, the null-conditional call yields null and the message
        // is just the table prefix.
        if (view == null)
            ErrorReporter.ThrowTypeError(this.reference, StringTable2.GetString2(2121105775) + thisValue?.ToString());
        return view.Target;
    }

    private ScriptValue GetByteLength(ScriptValue thisValue, ScriptValue[] arguments)
    {
        ByteRangeRecord view = thisValue as ByteRangeRecord;
        if (view == null)
            ErrorReporter.ThrowTypeError(this.reference, StringTable2.GetString2(2121105819) + thisValue?.ToString());
        // EnsureAllocated runs before ByteCount is read, so a count is returned only for a buffer
        // that got through that call.
        view.Target.EnsureAllocated();
        return NumberValue.Create(view.ByteCount);
    }

    private ScriptValue GetByteOffset(ScriptValue thisValue, ScriptValue[] arguments)
    {
        ByteRangeRecord view = thisValue as ByteRangeRecord;
        if (view == null)
            ErrorReporter.ThrowTypeError(this.reference, StringTable2.GetString2(2121105867) + thisValue?.ToString());
        view.Target.EnsureAllocated();
        // Returns view.Length, the same field GetViewValue and SetViewValue add to the index as
        // the view's start in the buffer.
        return NumberValue.Create(view.Length);
    }

    /// <summary>
    /// BigInt reads pass args[1] as the flag with no explicit default, whereas the number kinds
    /// below fall back to False.
    /// </summary>
    private ScriptValue GetBigInt64(ScriptValue thisValue, ScriptValue[] arguments) => this.GetViewValue(thisValue, ValueArrayExtensions.GetOrDefault(arguments, 0), ValueArrayExtensions.GetOrDefault(arguments, 1), TypedArrayKind.BigInt64);

    private ScriptValue GetBigUint64(ScriptValue thisValue, ScriptValue[] arguments) => this.GetViewValue(thisValue, ValueArrayExtensions.GetOrDefault(arguments, 0), ValueArrayExtensions.GetOrDefault(arguments, 1), TypedArrayKind.BigUint64);

    private ScriptValue GetFloat64(ScriptValue thisValue, ScriptValue[] arguments) => this.GetViewValue(thisValue, ValueArrayExtensions.GetOrDefault(arguments, 0), ValueArrayExtensions.GetOrDefault(arguments, 1, (ScriptValue)BooleanValue.False), TypedArrayKind.Float64);

    private ScriptValue GetInt32(ScriptValue thisValue, ScriptValue[] arguments) => this.GetViewValue(thisValue, ValueArrayExtensions.GetOrDefault(arguments, 0), ValueArrayExtensions.GetOrDefault(arguments, 1, (ScriptValue)BooleanValue.False), TypedArrayKind.Int32);

    private ScriptValue GetUint16(ScriptValue thisValue, ScriptValue[] arguments) => this.GetViewValue(thisValue, ValueArrayExtensions.GetOrDefault(arguments, 0), ValueArrayExtensions.GetOrDefault(arguments, 1, (ScriptValue)BooleanValue.False), TypedArrayKind.Uint16);

    private ScriptValue GetUint32(ScriptValue thisValue, ScriptValue[] arguments) => this.GetViewValue(thisValue, ValueArrayExtensions.GetOrDefault(arguments, 0), ValueArrayExtensions.GetOrDefault(arguments, 1, (ScriptValue)BooleanValue.False), TypedArrayKind.Uint32);

    /// <summary>
    /// Setter argument order is index, value, flag (args[0], args[1], args[2]). SetViewValue takes
    /// the flag before the kind and the value last, so the positions are reordered here.
    /// </summary>
    private ScriptValue SetBigInt64(ScriptValue thisValue, ScriptValue[] arguments) => this.SetViewValue(thisValue, ValueArrayExtensions.GetOrDefault(arguments, 0), ValueArrayExtensions.GetOrDefault(arguments, 2), TypedArrayKind.BigInt64, ValueArrayExtensions.GetOrDefault(arguments, 1));

    private ScriptValue SetBigUint64(ScriptValue thisValue, ScriptValue[] arguments) => this.SetViewValue(thisValue, ValueArrayExtensions.GetOrDefault(arguments, 0), ValueArrayExtensions.GetOrDefault(arguments, 2), TypedArrayKind.BigUint64, ValueArrayExtensions.GetOrDefault(arguments, 1));

    private ScriptValue SetFloat32(ScriptValue thisValue, ScriptValue[] arguments) => this.SetViewValue(thisValue, ValueArrayExtensions.GetOrDefault(arguments, 0), ValueArrayExtensions.GetOrDefault(arguments, 2, (ScriptValue)BooleanValue.False), TypedArrayKind.Float32, ValueArrayExtensions.GetOrDefault(arguments, 1));

    private ScriptValue SetFloat64(ScriptValue thisValue, ScriptValue[] arguments) => this.SetViewValue(thisValue, ValueArrayExtensions.GetOrDefault(arguments, 0), ValueArrayExtensions.GetOrDefault(arguments, 2, (ScriptValue)BooleanValue.False), TypedArrayKind.Float64, ValueArrayExtensions.GetOrDefault(arguments, 1));

    private ScriptValue SetInt16(ScriptValue thisValue, ScriptValue[] arguments) => this.SetViewValue(thisValue, ValueArrayExtensions.GetOrDefault(arguments, 0), ValueArrayExtensions.GetOrDefault(arguments, 2, (ScriptValue)BooleanValue.False), TypedArrayKind.Int16, ValueArrayExtensions.GetOrDefault(arguments, 1));

    /// <summary>
    /// The flag is fixed to True for Uint8, so a third argument from the caller is never read.
    /// </summary>
    private ScriptValue SetUint8(ScriptValue thisValue, ScriptValue[] arguments) => this.SetViewValue(thisValue, ValueArrayExtensions.GetOrDefault(arguments, 0), BooleanValue.True, TypedArrayKind.Uint8, ValueArrayExtensions.GetOrDefault(arguments, 1));

    private ScriptValue SetUint32(ScriptValue thisValue, ScriptValue[] arguments) => this.SetViewValue(thisValue, ValueArrayExtensions.GetOrDefault(arguments, 0), ValueArrayExtensions.GetOrDefault(arguments, 2, (ScriptValue)BooleanValue.False), TypedArrayKind.Uint32, ValueArrayExtensions.GetOrDefault(arguments, 1));

    /// <summary>
    /// Shared read path. Its steps run in a fixed order: receiver check, index conversion, flag
    /// conversion, allocation check, bounds check, then the read. A failing index conversion
    /// therefore reports before any range error.
    /// </summary>
    private ScriptValue GetViewValue(ScriptValue thisValue, ScriptValue requestIndex, ScriptValue littleEndian, TypedArrayKind kind)
    {
        ByteRangeRecord view = thisValue as ByteRangeRecord;
        if (view == null)
            ErrorReporter.ThrowTypeError(this.reference, StringTable2.GetString2(2121105531) + thisValue?.ToString());
        // ToIndex returns a uint, so whatever index arrives at the bounds check is non-negative.
        uint index = ValueConverter.ToIndex(this.reference, requestIndex);
        bool isLittleEndian = ValueConverter.ToBoolean(littleEndian);
        TypedBuffer buffer = view.Target;
        buffer.EnsureAllocated();
        // Both view fields are read only after EnsureAllocated has run on the buffer.
        uint viewOffset = view.Length;
        uint viewSize = view.ByteCount;
        byte elementSize = TypedArrayKindInfo.GetElementSize(kind);
        // The sum is widened to long so that index plus elementSize cannot wrap around the uint
        // range. Example: with viewSize 8 and a 4-byte element, index 4 passes (4+4=8, not over)
        // and index 5 throws (9 > 8).
        if ((long)index + elementSize > viewSize)
            ErrorReporter.ThrowRangeError(this.reference, StringTable2.GetString2(2121105481));
        // Adding the view's Length turns a view-relative index into a buffer offset. For example,
        // Length 16 and index 3 read from offset 19.
        int offset = (int)(index + viewOffset);
        // The flag goes in as a nullable bool. The false and BufferOrder.Unordered arguments match
        // those in SetViewValue, and the read result is converted back with ToScriptValue.
        return buffer.ReadValue(offset, kind, false, BufferOrder.Unordered, new bool?(isLittleEndian)).ToScriptValue();
    }

    /// <summary>
    /// Shared write path that mirrors GetViewValue. newValue is converted after the index and
    /// before the flag, the allocation check and the bounds check, so a failing conversion throws
    /// before WriteValue and the buffer stays unchanged.
    /// </summary>
    private ScriptValue SetViewValue(ScriptValue thisValue, ScriptValue requestIndex, ScriptValue littleEndian, TypedArrayKind kind, ScriptValue newValue)
    {
        ByteRangeRecord view = thisValue as ByteRangeRecord;
        if (view == null)
            ErrorReporter.ThrowTypeError(this.reference, StringTable2.GetString2(2121105531) + thisValue?.ToString());
        uint index = ValueConverter.ToIndex(this.reference, requestIndex);
        TypedArrayValue value;
        // BigInt kinds convert with ToBigInt and all other kinds with ToNumber; both results are
        // cast to TypedArrayValue for WriteValue.
        if (TypedArrayKindInfo.IsBigIntKind(kind))
            value = (TypedArrayValue)ValueConverter.ToBigInt(newValue);
        else
            value = (TypedArrayValue)ValueConverter.ToNumber(newValue);
        bool isLittleEndian = ValueConverter.ToBoolean(littleEndian);
        TypedBuffer buffer = view.Target;
        // Allocation is ensured only after both conversions, unlike the read path, where only the
        // index and the flag come before it.
        buffer.EnsureAllocated();
        uint viewOffset = view.Length;
        uint viewSize = view.ByteCount;
        byte elementSize = TypedArrayKindInfo.GetElementSize(kind);
        // This is the same bounds rule as the read path, applied after the value is converted. An
        // out-of-range write still runs newValue's conversion first.
        if ((long)index + elementSize > viewSize)
            ErrorReporter.ThrowRangeError(this.reference, StringTable2.GetString2(2121105481));
        int offset = (int)(index + viewOffset);
        // The write lands at index plus the view's Length, with the same endianness handling as
        // the read.
        buffer.WriteValue(offset, kind, value, false, BufferOrder.Unordered, new bool?(isLittleEndian));
        // Every write that passes the checks returns Undefined rather than the stored value.
        return ScriptValue.Undefined;
    }
}
