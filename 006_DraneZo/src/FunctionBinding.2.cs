/// <summary>
/// Builds a prototype object whose native members work on a TypedBuffer receiver. RegisterBuiltins
/// fills a three-entry property table and a one-entry symbol table. The property table holds a
/// native getter, the constructor taken from defaultSource and a two-argument slice method; the
/// symbol table holds a to-string tag. Both natives reject a receiver that is not a TypedBuffer or
/// is read-only, and report the error against cellReference. Slice then clamps its bounds, builds a
/// new buffer through the species constructor and copies the selected bytes into it.
/// </summary>
internal sealed class FunctionBinding : ResultValue2 {
    private readonly CellReference cellReference;
    private readonly DefaultSource defaultSource;

    internal FunctionBinding(EvaluationContext2 context, CellReference reference, DefaultSource source, ObjectPrototype prototype) : base(context, JsValueKind.None, JsTypeFlags2.Object) {
        Prototype = prototype;
        cellReference = reference;
        defaultSource = source;
    }

    protected override void RegisterBuiltins() {
        FunctionTable table = new FunctionTable(3, false);
        SymbolKey lengthKey = (SymbolKey)StringTable2.GetString2(2122041812);
        // The getter wraps GetByteLength with arity 0 and is stored in a Binding paired with
        // ScriptValue.Undefined.
        table[lengthKey] = new Binding((ScriptValue)new NativeFunction(CompilationHost, StringTable2.GetString2(2121108911), new System.Func<ScriptValue, ScriptValue[], ScriptValue>(GetByteLength), 0, ValueKind2.Configurable), ScriptValue.Undefined, ValueKind2.Configurable);
        SymbolKey constructorKey = (SymbolKey)StringTable2.GetString2(2121420413);
        table[constructorKey] = new ValueWrapper2((ScriptValue)defaultSource, ValueKind2.Constructor);
        SymbolKey sliceKey = (SymbolKey)StringTable2.GetString2(2122041384);
        // The method's name is taken from the same string id as its key, and it declares two
        // parameters.
        table[sliceKey] = new ValueWrapper2((ScriptValue)new NativeFunction(GetHost(), StringTable2.GetString2(2122041384), new System.Func<ScriptValue, ScriptValue[], ScriptValue>(Slice), 2, ValueKind2.Configurable), ValueKind2.Method);
        FunctionTable properties = table;
        SetProperties(properties);
        ArgumentSet symbols = new ArgumentSet(1);
        symbols[Keys2.ToStringTag] = new ValueWrapper2((ScriptValue)StringTable2.GetString2(2122051454), ValueKind2.Configurable);
        ArgumentSet symbolProperties = symbols;
        SetSymbolProperties(symbolProperties);
    }

    private ScriptValue GetByteLength(ScriptValue thisValue, ScriptValue[] args) {
        TypedBuffer buffer = default(TypedBuffer);
        {
            if ((object)thisValue is TypedBuffer candidate) {
                buffer = candidate;
            }
        }
        if ((object)buffer == null) {
            ErrorReporter.ThrowTypeError(cellReference, StringTable2.GetString2(2121108868) + (thisValue?.ToString()));
        }
        if (buffer.IsReadOnly()) {
            ErrorReporter.ThrowTypeError(cellReference, null);
        }
        // An empty buffer reports 0 without reading its length.
        if (buffer.IsEmpty()) {
            return NumberValue.Zero;
        }
        return NumberValue.Create(buffer.GetLength());
    }

    private ScriptValue Slice(ScriptValue thisValue, ScriptValue[] args) {
        TypedBuffer buffer = default(TypedBuffer);
        {
            if ((object)thisValue is TypedBuffer candidate) {
                buffer = candidate;
            }
        }
        if ((object)buffer == null) {
            ErrorReporter.ThrowTypeError(cellReference, StringTable2.GetString2(2121108531) + (thisValue?.ToString()));
        }
        if (buffer.IsReadOnly()) {
            ErrorReporter.ThrowTypeError(cellReference, null);
        }
        buffer.EnsureAllocated();
        ScriptValue topIndex = ValueArrayExtensions.GetOrDefault(args, 0);
        ScriptValue length = ValueArrayExtensions.GetOrDefault(args, 1);
        int byteLength = buffer.GetLength();
        double relativeEnd;
        // Start is clamped to the range 0 to byteLength. With byteLength 8, a start of -3 gives
        // max(8 - 3, 0) = 5, a start of 20 gives min(20, 8) = 8, and negative infinity gives 0.
        double relativeStart = ValueConverter.ToIntegerOrInfinity(topIndex);
        int first;
        if (relativeStart == double.NegativeInfinity) {
            first = 0;
        } else if (relativeStart < 0) {
            first = (int)System.Math.Max(byteLength + relativeStart, 0);
        } else {
            first = (int)System.Math.Min(relativeStart, byteLength);
        }
        // An undefined end selects through to the end of the buffer. With byteLength 8 and start
        // 5, end becomes 8 and newLength becomes 3. A given end is clamped the same way as start.
        if (ValueChecks.IsUndefined(length)) {
            relativeEnd = byteLength;
        } else {
            relativeEnd = ValueConverter.ToIntegerOrInfinity(length);
        }
        int end;
        if (relativeEnd == double.NegativeInfinity) {
            end = 0;
        } else if (relativeEnd < 0) {
            end = (int)System.Math.Max(byteLength + relativeEnd, 0);
        } else {
            end = (int)System.Math.Min(relativeEnd, byteLength);
        }
        // If end falls before start, for example start 6 and end 2, the length is held at 0
        // instead of going negative.
        int newLength = System.Math.Max(end - first, 0);
        // The new buffer comes from the receiver's species constructor, with the context's buffer
        // constructor as the fallback. It is called with newLength as its only argument.
        TypedBuffer result = ResultValue2.Construct(ResultValue2.GetSpeciesConstructor(buffer, cellReference.GetContext().GetBufferConstructor()), new ScriptValue[1] { NumberValue.Create(newLength) }, null) as TypedBuffer;
        // The result must be a TypedBuffer that is writable and non-empty. It must also be a
        // different object from the receiver and at least newLength long; otherwise a type error
        // is raised.
        if (result == null) {
            ErrorReporter.ThrowTypeError(cellReference, null);
        }
        if (result.IsReadOnly()) {
            ErrorReporter.ThrowTypeError(cellReference, null);
        }
        if (result.IsEmpty()) {
            ErrorReporter.ThrowTypeError(cellReference, null);
        }
        if ((object)result == buffer) {
            ErrorReporter.ThrowTypeError(cellReference, null);
        }
        if (result.GetLength() < newLength) {
            ErrorReporter.ThrowTypeError(cellReference, null);
        }
        // The receiver is checked for emptiness again after the constructor call, just before its
        // bytes are read.
        if (buffer.IsEmpty()) {
            ErrorReporter.ThrowTypeError(cellReference, null);
        }
        byte[] source = buffer.GetData();
        byte[] target = result.GetData();
        // Copies newLength bytes starting at offset first into the front of the result. Any bytes
        // beyond newLength in a longer result keep whatever the constructor gave them.
        System.Array.Copy(source, first, target, 0, newLength);
        return result;
    }
}
