/*
 * Holds several small types for a binary record format, data transforms, geometry and a script
 * runtime's array constructor. SaveRecord reads and writes a verified chunk: header, serialized
 * kind, an Int64 timestamp and twelve booleans packed into one Int64 bit mask, in the same order
 * both ways. ForwardingTransform, DigestState, IndexedBlock and Point2D are thin holders or
 * delegators. FunctionEvaluator builds arrays: it registers three native static functions and a
 * species getter, validates requested lengths, and picks the constructor for derived arrays by
 * looking up species on an existing array. Its many construction paths all end in NewArray, which
 * caps the length at the uint range.
 */
using System;
using System.Collections.Generic;

internal sealed partial class SaveRecord : RecordBase {
    private long timestamp;
    /// <summary>
    /// Each flag owns one bit of the Int64 mask that ReadBody and WriteBody exchange, and the name
    /// gives the bit value: flag01 is 1, flag02 is 2, and so on up to flag2048, which is 2048.
    /// </summary>
    private bool flag01;
    private bool flag02;
    private bool flag04;
    private bool flag08;
    private bool flag16;
    private bool flag32;
    private bool flag64;
    private bool flag128;
    private bool flag256;
    private bool flag512;
    private bool flag1024;
    private bool flag2048;
    /// <summary>
    /// Travels inside the serializer's instance field as a short, not as a separate value in the
    /// stream.
    /// </summary>
    private SaveRecord.RecordKind kind;
    /// <summary>
    /// WriteBody replaces this with a serializer built from CreateHeader, and ReadBody reads into
    /// whichever serializer is current.
    /// </summary>
    private ValueSerializer serializer = new ValueSerializer();
    public SaveRecord() {
        serializer = new ValueSerializer();
    }
    public ValueSerializer GetSerializer() {
        return this.serializer;
    }
    public void SetSerializer(ValueSerializer value) {
        this.serializer = value;
    }
    public long GetTimestamp() {
        return this.timestamp;
    }
    public void SetTimestamp(long value) {
        this.timestamp = value;
    }
    internal bool GetFlag01() {
        return this.flag01;
    }
    internal void SetFlag01(bool value) {
        this.flag01 = value;
    }
    internal bool GetFlag02() {
        return this.flag02;
    }
    internal void SetFlag02(bool value) {
        this.flag02 = value;
    }
    internal bool GetFlag04() {
        return this.flag04;
    }
    internal void SetFlag04(bool value) {
        this.flag04 = value;
    }
    internal bool GetFlag08() {
        return this.flag08;
    }
    internal void SetFlag08(bool value) {
        this.flag08 = value;
    }
    internal bool GetFlag16() {
        return this.flag16;
    }
    internal void SetFlag16(bool value) {
        this.flag16 = value;
    }
    internal bool GetFlag32() {
        return this.flag32;
    }
    internal void SetFlag32(bool value) {
        this.flag32 = value;
    }
    internal bool GetFlag64() {
        return this.flag64;
    }
    internal void SetFlag64(bool value) {
        this.flag64 = value;
    }
    internal bool GetFlag128() {
        return this.flag128;
    }
    internal void SetFlag128(bool value) {
        this.flag128 = value;
    }
    internal bool GetFlag256() {
        return this.flag256;
    }
    internal void SetFlag256(bool value) {
        this.flag256 = value;
    }
    internal bool GetFlag512() {
        return this.flag512;
    }
    internal void SetFlag512(bool value) {
        this.flag512 = value;
    }
    internal bool GetFlag1024() {
        return this.flag1024;
    }
    internal void SetFlag1024(bool value) {
        this.flag1024 = value;
    }
    internal bool GetFlag2048() {
        return this.flag2048;
    }
    internal void SetFlag2048(bool value) {
        this.flag2048 = value;
    }
    internal SaveRecord.RecordKind GetKind() {
        return this.kind;
    }
    internal void SetKind(SaveRecord.RecordKind value) {
        this.kind = value;
    }
    /// <summary>
    /// Clears all twelve flags, and the order of the calls has no effect because each setter writes
    /// only its own field; kind, timestamp and serializer keep their values.
    /// </summary>
    public void ResetFlags() {
        this.SetFlag1024(false);
        this.SetFlag02(false);
        this.SetFlag256(false);
        this.SetFlag08(false);
        this.SetFlag64(false);
        this.SetFlag128(false);
        this.SetFlag01(false);
        this.SetFlag512(false);
        this.SetFlag32(false);
        this.SetFlag2048(false);
        this.SetFlag16(false);
        this.SetFlag04(false);
    }
    /// <summary>
    /// Builds a new header on every call, with version 2, type 0xf00a and length 8. ReadBody checks
    /// the stream against it and WriteBody seeds its serializer from it, so the reader and the
    /// writer always agree.
    /// </summary>
    public static ChunkHeader CreateHeader() {
        ChunkHeader header = new ChunkHeader();
        header.SetVersion(2);
        header.SetType(0xf00a);
        header.SetLength(8);
        return header;
    }
    /// <summary>
    /// Reads in the same order WriteBody writes: verified header, serializer, timestamp, then the
    /// flag mask. Changing the order on one side breaks every existing stream.
    /// </summary>
    protected override void ReadBody(System.IO.BinaryReader reader) {
        // Throws FormatException when the stream's header does not match CreateHeader, before any
        // field is changed.
        if (!ChunkHeader.Verify(SaveRecord.CreateHeader(), reader)) {
            throw new System.FormatException(StringTable2.GetString2(2121059802));
        }
        this.GetSerializer().Read(reader);
        this.SetKind((SaveRecord.RecordKind)this.GetSerializer().GetInstance());
        // Kind 103 is read back as 18, and WriteBody writes the kind unchanged, so a record read
        // with 103 is saved again as 18.
        if (this.GetKind() == (SaveRecord.RecordKind)103) {
            this.SetKind((SaveRecord.RecordKind)18);
        }
        this.SetTimestamp(BinaryHelper.ReadInt64(reader));
        // Only the low twelve bits are read, and higher bits are dropped. For example, flags =
        // 2053 (2048 + 4 + 1) sets flag01, flag04 and flag2048 and clears the rest.
        long flags = BinaryHelper.ReadInt64(reader);
        this.SetFlag01((flags & 1) == 1);
        this.SetFlag02((flags & 2) == 2);
        this.SetFlag04((flags & 4) == 4);
        this.SetFlag08((flags & 8) == 8);
        this.SetFlag16((flags & 16) == 16);
        this.SetFlag32((flags & 32) == 32);
        this.SetFlag64((flags & 64) == 64);
        this.SetFlag128((flags & 128) == 128);
        this.SetFlag256((flags & 256) == 256);
        this.SetFlag512((flags & 512) == 512);
        this.SetFlag1024((flags & 1024) == 1024);
        this.SetFlag2048((flags & 2048) == 2048);
    }
    protected override void WriteBody(System.IO.BinaryWriter writer) {
        // Replaces any serializer that was set before, so what is written always carries this
        // header's fields plus the current kind.
        this.SetSerializer(SaveRecord.CreateHeader().ToSerializer());
        this.GetSerializer().SetInstance((short)this.GetKind());
        this.GetSerializer().Write(writer);
        BinaryHelper.WriteInt64(writer, this.GetTimestamp());
        // ORs the bit of each set flag, so a record with only flag02 and flag16 set writes 2 | 16
        // = 18; bits above 2048 are always zero.
        long flags = (this.GetFlag01() ? 1 : 0)
         | (this.GetFlag02() ? 2 : 0)
         | (this.GetFlag04() ? 4 : 0)
         | (this.GetFlag08() ? 8 : 0)
         | (this.GetFlag16() ? 16 : 0)
         | (this.GetFlag32() ? 32 : 0)
         | (this.GetFlag64() ? 64 : 0)
         | (this.GetFlag128() ? 128 : 0)
         | (this.GetFlag256() ? 256 : 0)
         | (this.GetFlag512() ? 512 : 0)
         | (this.GetFlag1024() ? 1024 : 0)
         | (this.GetFlag2048() ? 2048 : 0);
        BinaryHelper.WriteInt64(writer, flags);
    }
}

/// <summary>
/// Wraps a converter chosen by mode or by name and passes every Transform call, with its args,
/// straight to it.
/// </summary>
internal sealed class ForwardingTransform : IBinaryTransform {
    private readonly IBinaryTransform inner;
    internal ForwardingTransform(PdfCompressionMode mode) {
        this.inner = ByteConverter.Create(mode);
    }
    internal ForwardingTransform(string name) {
        this.inner = ByteConverter.Create(name);
    }
    public byte[] Transform(byte[] data, params object[] args) {
        return this.inner.Transform(data, args);
    }
}

/// <summary>
/// Only Count is set here; Words, Schedule and Digest stay null until a caller assigns them.
/// </summary>
internal sealed class DigestState {
    public uint Count;
    public uint[] Words;
    public uint[] Schedule;
    public uint[] Digest;
    public DigestState() {
        this.Count = 0;
    }
}

/// <summary>
/// Adds a fixed index to the offset, length and data that the base block holds; the index is set
/// once in the constructor and only read afterwards.
/// </summary>
internal sealed class IndexedBlock : BlockBase {
    private int index;
    public IndexedBlock(int index, int offset, int length, byte[] data) : base(offset, length, data) {
        this.index = index;
    }
    internal int GetIndex() {
        return this.index;
    }
}

/// <summary>
/// A mutable point. Translate and ApplyTransform change it in place, while Copy and Clone return a
/// new point with the same x and y and the default tag.
/// </summary>
internal sealed class Point2D : IMatrix, System.ICloneable {
    private double x;
    private double y;
    private TagType tag;
    internal Point2D(double x, double y) {
        this.x = x;
        this.y = y;
    }
    public double GetX() {
        return this.x;
    }
    internal void SetX(double value) {
        this.x = value;
    }
    public double GetY() {
        return this.y;
    }
    internal void SetY(double value) {
        this.y = value;
    }
    internal TagType GetTag() {
        return this.tag;
    }
    internal void SetTag(TagType value) {
        this.tag = value;
    }
    public IMatrix Copy() {
        return new Point2D(this.x, this.y);
    }
    public void Translate(double dx, double dy) {
        this.x += dx;
        this.y += dy;
    }
    public void ApplyTransform(ITransformer transformer) {
        // The fields are passed as the out targets, so the transformer overwrites x and y with its
        // result directly.
        transformer.TransformPoint(this.x, this.y, out this.x, out this.y);
    }
    public object Clone() {
        return new Point2D(this.x, this.y);
    }
}

internal sealed class FunctionEvaluator : FunctionBase, IPathCombiner {
    private readonly EvalContext context;
    /// <summary>
    /// Sets up the prototype object (context), a length slot of 1 and a prototype slot that points
    /// at that context. The static functionName is ready before this runs because static fields are
    /// initialized before any instance is built.
    /// </summary>
    internal FunctionEvaluator(EvaluationContext2 engine, CellReference realm, ExpressionFunctionLibrary functionPrototype, ObjectPrototype objectPrototype) : base(engine, realm, functionName) {
        this.Prototype = functionPrototype;
        this.context = new EvalContext(engine, realm, this, objectPrototype);
        this.LengthSlot = new ValueWrapper2((ScriptValue)1, (ValueKind2)16);
        this.PrototypeSlot = new ValueWrapper2((ScriptValue)this.GetContext(), (ValueKind2)42);
    }
    private static readonly StringValue functionName = new StringValue(StringTable2.GetString2(2121508883));
    public EvalContext GetContext() {
        return this.context;
    }
    /// <summary>
    /// Defines three named native functions backed by From (arity 1), IsArrayCall (arity 1) and Of
    /// (arity 0), then a species symbol whose getter returns the receiver.
    /// </summary>
    protected override void RegisterFunctions() {
        FunctionTable properties = new FunctionTable(3, false);
        properties[(SymbolKey)StringTable2.GetString2(2122083212)] = new ValueWrapper2(
            new ValueWrapper2(
                new NativeFunction(
                    this.GetEngine(),
                    StringTable2.GetString2(2122083212),
                    this.From,
                    1,
                    (ValueKind2)16
                ),
                (ValueKind2)22
            )
        );
        properties[(SymbolKey)StringTable2.GetString2(2121107530)] = new ValueWrapper2(
            new ValueWrapper2(
                new NativeFunction(
                    this.GetEngine(),
                    StringTable2.GetString2(2121107530),
                    IsArrayCall,
                    1,
                    (ValueKind2)42
                ),
                (ValueKind2)22
            )
        );
        properties[(SymbolKey)StringTable2.GetString2(2121482300)] = new ValueWrapper2(
            new ValueWrapper2(
                new NativeFunction(
                    this.GetEngine(),
                    StringTable2.GetString2(2121482300),
                    this.Of,
                    0,
                    (ValueKind2)16
                ),
                (ValueKind2)22
            )
        );
        FunctionTable table = properties;
        this.DefineProperties(table);
        ArgumentSet symbols = new ArgumentSet(1);
        Identifier species = Keys2.Species;
        symbols[species] = new Binding(
            new NativeFunction(
                this.GetEngine(),
                StringTable2.GetString2(2121107640),
                GetSpecies,
                0,
                (ValueKind2)16
            ),
            ScriptValue.Undefined,
            (ValueKind2)16
        );
        ArgumentSet symbolTable = symbols;
        this.DefineSymbols(symbolTable);
    }
    /// <summary>
    /// Takes the first path that applies, in order. Null or undefined items throw a type error. A
    /// string becomes one element per character, with no mapping. A null receiver or a non-object
    /// source gives an empty array. A holder whose value is a CLR IEnumerable goes to
    /// FromEnumerable, also with no mapping. An array-like source is copied by index, and anything
    /// else is walked through a cursor by ArrayCollector.
    /// </summary>
    private ScriptValue From(ScriptValue thisValue, ScriptValue[] args) {
        ScriptValue items = ValueArrayExtensions.GetOrDefault(args, 0);
        ScriptValue mapArg = ValueArrayExtensions.GetOrDefault(args, 1);
        // A mapper is looked up only when the second argument is not undefined; otherwise every
        // copy path stores the values as they are.
        IFunctionApplier mapper = !ValueChecks.IsUndefined(mapArg) ? this.GetCallable(mapArg) : null;
        ScriptValue mapThis = ValueArrayExtensions.GetOrDefault(args, 2);
        if (ValueChecks.IsNullOrUndefined(items)) {
            ErrorReporter.ThrowTypeError(Session, StringTable2.GetString2(2121107603));
        }

        StringValue str = items as StringValue;
        if (str != null) {
            ArgumentBuilder chars = Session.GetHub().GetRenderGraph().NewArray((uint)str.GetLength(), null);
            for (int i = 0; i < str.text.Length; i++) {
                chars.SetElement((uint)i, StringValue.Create(str.text[i]), false);
            }

            return chars;
        }

        ResultValue2 source = items as ResultValue2;
        if (ValueChecks.IsNull(thisValue) || source == null) {
            return Session.GetHub().GetRenderGraph().NewArray(0, null);
        }

        IValueHolder3 holder = source as IValueHolder3;
        if (holder != null) {
            System.Collections.IEnumerable values = holder.GetValue() as System.Collections.IEnumerable;
            if (values != null) {
                return this.FromEnumerable(values);
            }
        }

        if (source.IsArrayLike()) {
            return this.CopyArrayLike(thisValue, source, mapper, mapThis);
        }

        IPathCombiner constructor = thisValue as IPathCombiner;
        // A constructor receiver builds the target with no arguments; otherwise the target is a
        // plain empty array. If TryResolve fails, that empty target is returned as is.
        ResultValue2 target = constructor != null ? constructor.Combine(new ScriptValue[0], thisValue) : Session.GetHub().GetRenderGraph().NewArray(0, null);
        SequenceCursor cursor;
        if (source.TryResolve(Session, out cursor, (CallMode)1, null)) {
            FunctionEvaluator.ArrayCollector collector = new FunctionEvaluator.ArrayCollector(this.CompilationHost, mapThis, target, cursor, mapper);
            collector.Run();
        }

        return target;
    }
    /// <summary>
    /// When a constructor is given, it receives the length only if the length is non-zero, so a
    /// zero length constructs with no arguments. The copy then writes index by index through an
    /// ArrayBuffer view.
    /// </summary>
    private ResultValue2 CopyArrayLike(ScriptValue thisValue, ResultValue2 source, IFunctionApplier mapper, ScriptValue mapThis) {
        ArrayBuffer input = ArrayBuffer.Wrap(source);
        uint length = input.GetLength();
        IPathCombiner constructor = thisValue as IPathCombiner;
        ResultValue2 result = constructor != null ? 
            ResultValue2.Construct(constructor, length == 0 ? null : new ScriptValue[] { (ScriptValue)length }, null) :
            Session.GetHub().GetRenderGraph().NewArray(length, null);
        // One rented two-slot array is reused for every mapper call and handed back after the
        // loop.
        ScriptValue[] callArgs = mapper != null ? this.CompilationHost.ArgumentPool.Rent(2) : null;
        ArrayBuffer output = ArrayBuffer.Wrap(result);
        for (uint i = 0; i < length; i++) {
            ScriptValue value;
            input.TryGetValue(i, out value);
            ScriptValue mapped;
            if (mapper != null) {
                callArgs[0] = value;
                callArgs[1] = i;
                mapped = mapper.Apply(mapThis, callArgs);
                // Rereads the source length after each mapper call, so the loop bound and the
                // final length follow changes the mapper makes. If the input is length 3 and the
                // mapper shrinks it to 1 at index 0, the loop stops after index 0 and the result's
                // length is set to 1.
                length = input.GetLength();
            } else {
                mapped = value;
            }

            output.SetValue(i, mapped);
        }

        if (mapper != null) {
            this.CompilationHost.ArgumentPool.Return(callArgs);
        }

        output.SetLength(length);
        return result;
    }
    /// <summary>
    /// A constructor receiver is built with the argument count; any other receiver gets a plain
    /// array from CreateArray. Then each argument is stored at its position.
    /// </summary>
    private ScriptValue Of(ScriptValue thisValue, ScriptValue[] args) {
        int length = args.Length;
        ResultValue2 result;
        if (thisValue.IsConstructor()) {
            result = ((IPathCombiner)thisValue).Combine(new ScriptValue[] { length }, thisValue);
        } else {
            result = Session.GetHub().GetRenderGraph().CreateArray(length);
        }

        ArgumentBuilder builder = result as ArgumentBuilder;
        if (builder != null) {
            for (uint i = 0; i < args.Length; i++) {
                ScriptValue item = args[(int)i];
                // The third argument is true only for the last element.
                builder.SetElement(i, item, i == args.Length - 1);
            }
        } else {
            // Fallback for results that are not ArgumentBuilder. Each value is stored under its
            // string index, then length is set, so Of(a, b) defines "0" and "1" and then sets
            // length 2.
            for (uint i = 0; i < args.Length; i++) {
                ScriptValue item = args[(int)i];
                ScriptValue key = StringValue.Create(i);
                result.CreateDataProperty(key, item);
            }
            result.Set((ScriptValue)Constant.Length, length, true);
        }


        return result;
    }
    /// <summary>
    /// Returning the receiver means a derived constructor reports itself as its own species.
    /// </summary>
    private static ScriptValue GetSpecies(ScriptValue thisValue, ScriptValue[] args) {
        return thisValue;
    }
    private static ScriptValue IsArrayCall(ScriptValue thisValue, ScriptValue[] args) {
        return FunctionEvaluator.IsArrayValue(ValueArrayExtensions.GetOrDefault(args, 0));
    }
    /// <summary>
    /// Any non-object value gives false; objects answer through their own IsArray.
    /// </summary>
    private static ScriptValue IsArrayValue(ScriptValue value) {
        ResultValue2 obj = value as ResultValue2;
        if (obj == null) {
            return BooleanValue.False;
        }
        return obj.IsArray();
    }
    /// <summary>
    /// The three entry points differ only in the newTarget they pass: the call's this value, the
    /// function itself, or the caller's newTarget.
    /// </summary>
    public override ScriptValue Invoke(ScriptValue thisValue, ScriptValue[] args) {
        return this.EvaluateWith(args, thisValue);
    }
    public ResultValue2 Evaluate(ScriptValue[] args) {
        return this.EvaluateWith(args, this);
    }
    ResultValue2 IPathCombiner.Combine(ScriptValue[] args, ScriptValue newTarget) {
        return this.EvaluateWith(args, newTarget);
    }

    /// <summary>
    /// An undefined newTarget falls back to this function, and the prototype is taken from
    /// newTarget. A single numeric argument is a length, so [5] makes length 5, [5.5] throws a
    /// range error, and ["a"] gives length 1, from the argument count.
    /// </summary>
    internal ResultValue2 EvaluateWith(ScriptValue[] args, ScriptValue newTarget) {
        if (ValueChecks.IsUndefined(newTarget)) {
            newTarget = this;
        }

        ResultValue2 prototype = Session.GetHub().GetRuntimeProfile().GetPrototypeFromConstructor(newTarget, (ServiceHub hub) => hub.GetRenderGraph().GetContext());

        ulong length = (ulong)(args.Length != 0 ? args.Length : 0);
        if (args.Length == 1 && ValueChecks.IsNumber(args[0])) {
            double requested = ((NumberValue)args[0]).Value;
            this.ValidateLength(requested);
            length = (ulong)requested;
        }
        return this.ConstructArray(args, length, prototype);
    }

    private ArgumentBuilder CreateArray(int length) {
        int count = length;
        return this.ConstructArray(new ScriptValue[0], (uint)count);
    }
    public ArgumentBuilder CreateArray(uint length) {
        return this.ConstructArray(new ScriptValue[0], length);
    }
    private ArgumentBuilder ConstructArray(ScriptValue[] args, uint length) {
        return this.ConstructArray(args, length, this.GetContext());
    }
    /// <summary>
    /// NewArray first allocates the requested length. A single number then sets ArrayLength after
    /// checking it again. Several arguments, or one argument of another kind, reset the length to 0
    /// before Push, so the values are appended from index 0 and not after the allocated slots.
    /// </summary>
    private ArgumentBuilder ConstructArray(ScriptValue[] args, ulong length, ResultValue2 prototype) {
        ArgumentBuilder result = this.NewArray(length, prototype);
        if (args.Length == 1) {
            if (ValueChecks.IsNumber(ValueArrayExtensions.GetOrDefault(args, 0))) {
                double requested = ValueConverter.ToNumber(ValueArrayExtensions.GetOrDefault(args, 0));
                this.ValidateLength(requested);
                result.ArrayLength = new ValueWrapper2(requested, (ValueKind2)38);
            }
            else if (args.Length == 1 && ValueArrayExtensions.GetOrDefault(args, 0) is IValueHolder3) {
                // On this path the allocated result is dropped and FromEnumerable builds a new
                // array through Evaluate.
                System.Collections.IEnumerable values = ((IValueHolder3)ValueArrayExtensions.GetOrDefault(args, 0)).GetValue() as System.Collections.IEnumerable;
                if (values != null) {
                    return this.FromEnumerable(values);
                }
            }
            else if (args.Length == 1 && ValueArrayExtensions.GetOrDefault(args, 0) is ArgumentBuilder source) {
                // Passing undefined as the constructor makes CopyArrayLike build a plain array
                // sized to the source.
                return (ArgumentBuilder)this.CopyArrayLike(ScriptValue.Undefined, source, null, this);
            }
            else {
                result.ArrayLength = new ValueWrapper2(0, (ValueKind2)38);
                if (args.Length != 0) {
                    this.GetContext().Push(result, args);
                }
            }
        }
        else {
            result.ArrayLength = new ValueWrapper2(0, (ValueKind2)38);
            if (args.Length != 0) {
                this.GetContext().Push(result, args);
            }
        }
        return result;
    }
    /// <summary>
    /// Lengths above 4294967295 (uint.MaxValue) throw a range error whose message ends with the
    /// length. A null prototype falls back to this function's context.
    /// </summary>
    internal ArgumentBuilder NewArray(ulong length, ResultValue2 prototype) {
        if (length > 4294967295) {
            ErrorReporter.ThrowRangeError(Session, StringTable2.GetString2(2121107684) + length.ToString());
        }

        ResultValue2 arrayPrototype = prototype ?? this.GetContext();
        return new ArgumentBuilder(this.GetEngine(), (uint)length) {
            Prototype = arrayPrototype,
            ArrayLength = new ValueWrapper2(length, (ValueKind2)38),
        };
    }
    /// <summary>
    /// Starts from an empty array made by Evaluate and pushes each CLR item, converted with
    /// ScriptValue.FromObject, through one rented one-slot buffer, so items are added one at a time
    /// in the enumerator's order.
    /// </summary>
    private ArgumentBuilder FromEnumerable(System.Collections.IEnumerable values) {
        ArgumentBuilder result = (ArgumentBuilder)this.Evaluate(ValueArrayExtensions.EmptyValues);
        ScriptValue[] callArgs;
        callArgs = this.CompilationHost.ArgumentPool.Rent(1);
        System.Collections.IEnumerator enumerator = values.GetEnumerator();
        while (enumerator.MoveNext()) {
            object current = enumerator.Current;
            ScriptValue item = ScriptValue.FromObject(this.GetEngine(), current);
            callArgs[0] = item;
            Session.GetHub().GetRenderGraph().GetContext().Push(result, callArgs);
        }
        this.CompilationHost.ArgumentPool.Return(callArgs);
        return result;
    }
    /// <summary>
    /// Allocates the exact size, then stores each value at its index; FromList does the same for a
    /// List.
    /// </summary>
    public ArgumentBuilder FromValues(ScriptValue[] values) {
        ArgumentBuilder result = this.NewArray((ulong)values.Length, null);
        for (int i = 0; i < values.Length; i++)
        {
            ScriptValue item = values[i];
            result.SetElement((uint)i, item, false);
        }
        return result;
    }
    internal ArgumentBuilder FromList(System.Collections.Generic.List<ScriptValue> values) {
        ArgumentBuilder result = this.NewArray((ulong)values.Count, null);
        for (int i = 0; i < values.Count; i++)
        {
            ScriptValue item = values[i];
            result.SetElement((uint)i, item, false);
        }
        return result;
    }
    /// <summary>
    /// Decides which constructor makes a derived array of the given length. A non-array original
    /// always gives a plain array. A constructor from another realm that equals that realm's render
    /// graph is treated as undefined. For an object, its species is looked up, and null species
    /// counts as undefined.
    /// </summary>
    public ResultValue2 InvokeOn(ResultValue2 original, ulong length) {
        if (!original.IsArray()) {
            return this.NewArray(length, null);
        }

        ScriptValue constructor = original.GetProperty((ScriptValue)Constant.Constructor);
        if (constructor.IsConstructor()) {
            CellReference currentRealm = CompilationHost.GetExecutionContext().Realm;
            CellReference constructorRealm = this.GetFunctionRealm(constructor);
            if (currentRealm != constructorRealm && constructor == constructorRealm.GetHub().GetRenderGraph()) {
                constructor = ScriptValue.Undefined;
            }
        }

        if (constructor.IsObject()) {
            constructor = constructor.GetProperty((ScriptValue)Keys2.Species);
            if (ValueChecks.IsNull(constructor)) {
                constructor = ScriptValue.Undefined;
            }
        }

        // Undefined at this point means no usable constructor was found, so a plain array is
        // created.
        if (ValueChecks.IsUndefined(constructor)) {
            return this.NewArray(length, null);
        }

        if (!constructor.IsConstructor()) {
            // A species value that is defined but not a constructor throws a type error naming
            // that value.
            ErrorReporter.ThrowTypeError(Session, string.Format(StringTable2.GetString2(2121107648), (object)constructor));
        }

        return ((IPathCombiner)(object)constructor).Combine(new ScriptValue[] { NumberValue.Create(length) }, constructor);
    }
    /// <summary>
    /// Fills index by index like FromList, then sets the length to the number of items stored.
    /// </summary>
    internal ScriptValue ToArrayValue(System.Collections.Generic.List<ScriptValue> values) {
        ArgumentBuilder result = this.NewArray((uint)values.Count, null);
        int i = 0;
        while (i < values.Count) {
            ScriptValue item = values[i];
            result.SetElement((uint)i, item, false);
            i++;
        }
        result.SetLength((uint)i);
        return result;
    }

    /// <summary>
    /// Accepts only whole numbers from 0 to 2^53 - 1 (9007199254740991). For example, 3 passes,
    /// while 3.5 and -1 throw. NaN also throws, because (long)NaN != NaN is always true. Values
    /// that pass but exceed uint.MaxValue still fail later in NewArray.
    /// </summary>
    private void ValidateLength(double length) {
        if (length < 0 || length > 9.007199254740991E+15 || (long)length != length) {
            ErrorReporter.ThrowRangeError(Session, StringTable2.GetString2(2121108287));
        }
    }

    /// <summary>
    /// Collects the items the cursor yields into the target in order, applying the mapper when
    /// there is one.
    /// </summary>
    private sealed class ArrayCollector : Definitions {
        private readonly ScriptValue thisArg;
        private readonly ArrayBuffer target;
        private readonly IFunctionApplier mapper;
        /// <summary>
        /// Starts at -1 so that the first Collect call stores at index 0.
        /// </summary>
        private long index = -1;
        public ArrayCollector(EvaluationContext2 engine, ScriptValue thisArg, ResultValue2 target, SequenceCursor cursor, IFunctionApplier mapper) : base(engine, cursor, 2) {
            this.thisArg = thisArg;
            this.target = ArrayBuffer.Wrap(target);
            this.mapper = mapper;
        }
        /// <summary>
        /// Passes the mapper (value, index) in the args buffer that the base class supplies, then
        /// writes the result at that index.
        /// </summary>
        protected override void Collect(ScriptValue[] args, ScriptValue value) {
            this.index++;
            ScriptValue mapped;
            if (this.mapper != null) {
                args[0] = value;
                args[1] = (ScriptValue)this.index;
                mapped = this.mapper.Apply(this.thisArg, args);
            } else {
                mapped = value;
            }
            this.target.SetValue((ulong)this.index, mapped);
        }
        /// <summary>
        /// Sets the length to one past the last stored index, so a cursor that yields nothing
        /// leaves length 0, and three items give length 3.
        /// </summary>
        protected override void Finish() {
            this.target.SetLength((ulong)(this.index + 1));
        }
    }
}
