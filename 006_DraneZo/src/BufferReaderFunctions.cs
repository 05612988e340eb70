/*
 * Installs script-visible accessors and methods on a prototype object, each backed by a callback
 * that reads or writes numbers in the ByteBuffer4 behind a PackedRecord4 receiver. Every callback
 * first checks that the receiver is a PackedRecord4. It then builds a ReadCursor from the record
 * and its buffer's item count to decide whether the record's window still fits in the buffer. The
 * per-kind methods only choose argument positions, an endianness default and a TypedArrayKind,
 * then hand off to ReadValue or WriteValue. Those check the index plus the element size against
 * the cursor's remaining bytes, then access the buffer at the record's start plus the index.
 */
using System;

internal sealed partial class BufferReaderFunctions : ProxyBase2
{
    /// <summary>
    /// Keeps the prototype and the constructor; DefineInitialProperties later publishes the
    /// constructor under its own key, and the base receives a value obtained from the context.
    /// </summary>
    internal BufferReaderFunctions(Context6 context, ConstantRangeNode constructor, ObjectPrototype prototype) : base(context, context.fiuc())
    {
        this.fkmh = prototype;
        this.facf = constructor;
    }

    /// <summary>
    /// Fills exactly 24 entries, matching the list's capacity, then installs them through fkmv, and
    /// installs a single symbol-keyed string through fkmw. Read callbacks are registered with a
    /// declared length of 1 and write callbacks with 2.
    /// </summary>
    protected override void DefineInitialProperties()
    {
        ArgumentList properties = new ArgumentList(24, false);
        // The first three entries are LinkedShape values that pair a zero-argument callback with
        // ScriptValue2.dpwy, unlike the later ValueDescriptor entries, which hold a callable value
        // directly.
        properties[(CachedString)StringDecoder2.GetString(1580726585)] = new LinkedShape((ScriptValue2)new CallbackFunction(this.fkmi, StringDecoder2.GetString(1579484272), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(this.GetBufferProperty), 0, BindingFlags2.Configurable), ScriptValue2.dpwy, BindingFlags2.Configurable);
        properties[(CachedString)StringDecoder2.GetString(1580448207)] = new LinkedShape((ScriptValue2)new CallbackFunction(this.fkmi, StringDecoder2.GetString(1579497958), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(this.GetByteLengthProperty), 0, BindingFlags2.Configurable), ScriptValue2.dpwy, BindingFlags2.Configurable);
        properties[(CachedString)StringDecoder2.GetString(1580434087)] = new LinkedShape((ScriptValue2)new CallbackFunction(this.fkmm(), StringDecoder2.GetString(1579484163), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(this.GetByteOffsetProperty), 0, BindingFlags2.Configurable), ScriptValue2.dpwy, BindingFlags2.Configurable);
        // Publishes the constructor given to this object's constructor, with flags that differ
        // from the NonEnumerable-only flags used for the methods.
        properties[(CachedString)StringDecoder2.GetString(1580891039)] = new ValueDescriptor((ScriptValue2)this.facf, BindingFlags2.NonEnumerable | BindingFlags2.EnumerableSet);
        properties[(CachedString)StringDecoder2.GetString(1579484206)] = new ValueDescriptor((ScriptValue2)new CallbackFunction(this.fkmm(), StringDecoder2.GetString(1579484206), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(this.GetBigInt64), 1, BindingFlags2.Configurable), BindingFlags2.NonEnumerable);
        properties[(CachedString)StringDecoder2.GetString(1579484216)] = new ValueDescriptor((ScriptValue2)new CallbackFunction(this.fkmm(), StringDecoder2.GetString(1579484216), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(this.GetBigUint64), 1, BindingFlags2.Configurable), BindingFlags2.NonEnumerable);
        properties[(CachedString)StringDecoder2.GetString(1579484357)] = new ValueDescriptor((ScriptValue2)new CallbackFunction(this.fkmm(), StringDecoder2.GetString(1579484357), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(this.GetFloat32), 1, BindingFlags2.Configurable), BindingFlags2.NonEnumerable);
        // This entry and a few others use an inline lambda with the same argument mapping as the
        // matching named method, so a change to argument handling has to be made in both places.
        properties[(CachedString)StringDecoder2.GetString(1579484372)] = new ValueDescriptor((ScriptValue2)new CallbackFunction(this.fkmm(), StringDecoder2.GetString(1579484372), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>((ScriptValue2 thisObject, ScriptValue2[] arguments) =>
        {
            return this.ReadValue(thisObject, MfnArrayExtensions.ElementAt(arguments, 0), MfnArrayExtensions.ElementAtOrDefault(arguments, 1, CachedBoolean.coog), TypedArrayKind.Float64);
        }), 1, BindingFlags2.Configurable), BindingFlags2.NonEnumerable);
        properties[(CachedString)StringDecoder2.GetString(1579484391)] = new ValueDescriptor((ScriptValue2)new CallbackFunction(this.fkmm(), StringDecoder2.GetString(1579484391), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(this.GetInt8), 1, BindingFlags2.Configurable), BindingFlags2.NonEnumerable);
        properties[(CachedString)StringDecoder2.GetString(1579484405)] = new ValueDescriptor((ScriptValue2)new CallbackFunction(this.fkmm(), StringDecoder2.GetString(1579484405), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(this.GetInt16), 1, BindingFlags2.Configurable), BindingFlags2.NonEnumerable);
        properties[(CachedString)StringDecoder2.GetString(1579484298)] = new ValueDescriptor((ScriptValue2)new CallbackFunction(this.fkmm(), StringDecoder2.GetString(1579484298), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>((ScriptValue2 thisObject, ScriptValue2[] arguments) =>
        {
            return this.ReadValue(thisObject, MfnArrayExtensions.ElementAt(arguments, 0), MfnArrayExtensions.ElementAtOrDefault(arguments, 1, CachedBoolean.coog), TypedArrayKind.Int32);
        }), 1, BindingFlags2.Configurable), BindingFlags2.NonEnumerable);
        properties[(CachedString)StringDecoder2.GetString(1579484315)] = new ValueDescriptor((ScriptValue2)new CallbackFunction(this.fkmm(), StringDecoder2.GetString(1579484315), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(this.GetUint8), 1, BindingFlags2.Configurable), BindingFlags2.NonEnumerable);
        properties[(CachedString)StringDecoder2.GetString(1579484328)] = new ValueDescriptor((ScriptValue2)new CallbackFunction(this.fkmm(), StringDecoder2.GetString(1579484328), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(this.GetUint16), 1, BindingFlags2.Configurable), BindingFlags2.NonEnumerable);
        properties[(CachedString)StringDecoder2.GetString(1579484344)] = new ValueDescriptor((ScriptValue2)new CallbackFunction(this.fkmm(), StringDecoder2.GetString(1579484344), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(this.GetUint32), 1, BindingFlags2.Configurable), BindingFlags2.NonEnumerable);
        properties[(CachedString)StringDecoder2.GetString(1579485000)] = new ValueDescriptor((ScriptValue2)new CallbackFunction(this.fkmm(), StringDecoder2.GetString(1579485000), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(this.SetBigInt64), 2, BindingFlags2.Configurable), BindingFlags2.NonEnumerable);
        // Endianness comes from argument 2 with no fallback, as in the named 64-bit big-integer
        // writers, and the value comes from argument 1.
        properties[(CachedString)StringDecoder2.GetString(1579485018)] = new ValueDescriptor((ScriptValue2)new CallbackFunction(this.fkmm(), StringDecoder2.GetString(1579485018), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>((ScriptValue2 thisObject, ScriptValue2[] arguments) =>
        {
            return this.WriteValue(thisObject, MfnArrayExtensions.ElementAt(arguments, 0), MfnArrayExtensions.ElementAt(arguments, 2), TypedArrayKind.BigUint64, MfnArrayExtensions.ElementAt(arguments, 1));
        }), 2, BindingFlags2.Configurable), BindingFlags2.NonEnumerable);
        properties[(CachedString)StringDecoder2.GetString(1579485031)] = new ValueDescriptor((ScriptValue2)new CallbackFunction(this.fkmm(), StringDecoder2.GetString(1579485031), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(this.SetFloat32), 2, BindingFlags2.Configurable), BindingFlags2.NonEnumerable);
        properties[(CachedString)StringDecoder2.GetString(1579485046)] = new ValueDescriptor((ScriptValue2)new CallbackFunction(this.fkmm(), StringDecoder2.GetString(1579485046), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>((ScriptValue2 thisObject, ScriptValue2[] arguments) =>
        {
            return this.WriteValue(thisObject, MfnArrayExtensions.ElementAt(arguments, 0), MfnArrayExtensions.ElementAtOrDefault(arguments, 2, CachedBoolean.coog), TypedArrayKind.Float64, MfnArrayExtensions.ElementAt(arguments, 1));
        }), 2, BindingFlags2.Configurable), BindingFlags2.NonEnumerable);
        properties[(CachedString)StringDecoder2.GetString(1579484929)] = new ValueDescriptor((ScriptValue2)new CallbackFunction(this.fkmm(), StringDecoder2.GetString(1579484929), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(this.SetInt8), 2, BindingFlags2.Configurable), BindingFlags2.NonEnumerable);
        properties[(CachedString)StringDecoder2.GetString(1579484951)] = new ValueDescriptor((ScriptValue2)new CallbackFunction(this.fkmm(), StringDecoder2.GetString(1579484951), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(this.SetInt16), 2, BindingFlags2.Configurable), BindingFlags2.NonEnumerable);
        properties[(CachedString)StringDecoder2.GetString(1579484964)] = new ValueDescriptor((ScriptValue2)new CallbackFunction(this.fkmm(), StringDecoder2.GetString(1579484964), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(this.SetInt32), 2, BindingFlags2.Configurable), BindingFlags2.NonEnumerable);
        properties[(CachedString)StringDecoder2.GetString(1579484981)] = new ValueDescriptor((ScriptValue2)new CallbackFunction(this.fkmm(), StringDecoder2.GetString(1579484981), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(this.SetUint8), 2, BindingFlags2.Configurable), BindingFlags2.NonEnumerable);
        properties[(CachedString)StringDecoder2.GetString(1579485130)] = new ValueDescriptor((ScriptValue2)new CallbackFunction(this.fkmm(), StringDecoder2.GetString(1579485130), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(this.SetUint16), 2, BindingFlags2.Configurable), BindingFlags2.NonEnumerable);
        properties[(CachedString)StringDecoder2.GetString(1579485146)] = new ValueDescriptor((ScriptValue2)new CallbackFunction(this.fkmm(), StringDecoder2.GetString(1579485146), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>((ScriptValue2 thisObject, ScriptValue2[] arguments) =>
        {
            return this.WriteValue(thisObject, MfnArrayExtensions.ElementAt(arguments, 0), MfnArrayExtensions.ElementAtOrDefault(arguments, 2, CachedBoolean.coog), TypedArrayKind.Uint32, MfnArrayExtensions.ElementAt(arguments, 1));
        }), 2, BindingFlags2.Configurable), BindingFlags2.NonEnumerable);
        this.fkmv(properties);
        // Symbol-keyed entries go through a separate one-entry table and a separate install call,
        // after the string-keyed ones.
        ExportTable symbols = new ExportTable(1);
        symbols[NameRegistry3.Builtin12] = new ValueDescriptor((ScriptValue2)StringDecoder2.GetString(1579499001), BindingFlags2.Configurable);
        this.fkmw(symbols);
    }

    /// <summary>
    /// Returns the record's Handle itself and does not build a cursor, so this getter does not
    /// depend on the window fitting inside the buffer.
    /// </summary>
    private ScriptValue2 GetBufferProperty(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        PackedRecord4 view = thisObject as PackedRecord4;
        if (view == null)
        {
            // The message is a decoded prefix followed by the receiver's string form.
            ThrowHelper2.ThrowNotAllowed(this.target, StringDecoder2.GetString(1579485162) + string.Concat((object)thisObject));
        }
        return view.Handle;
    }

    /// <summary>
    /// Reports how many bytes the record covers. After the window check passes, Remaining gives
    /// either the fixed Offset or, when Offset is uint.MaxValue, the buffer's count minus the
    /// record's start; for example, start 4 in a 10-byte buffer gives 6.
    /// </summary>
    private ScriptValue2 GetByteLengthProperty(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        PackedRecord4 view = thisObject as PackedRecord4;
        if (view == null)
        {
            ThrowHelper2.ThrowNotAllowed(this.target, StringDecoder2.GetString(1579485118) + thisObject);
        }
        // Getters build the cursor with AccessMode.Ordered, while ReadValue and WriteValue use
        // Unordered; in CreateCursor the mode is passed only to GetItemCount.
        BufferReaderFunctions.ReadCursor cursor = BufferReaderFunctions.CreateCursor(view, AccessMode.Ordered);
        // Must come before Remaining: with a count of -1 for a missing buffer and Offset
        // uint.MaxValue, Remaining would give a negative value, such as -1 - 4 = -5.
        if (cursor.IsInvalid())
        {
            ThrowHelper2.ThrowNotAllowed(this.target, StringDecoder2.GetString(1579484686));
        }
        if (view != null)
        {
            ByteBuffer4 buffer = view.Handle;
            if (buffer != null)
            {
                // Runs after the cursor was built, so the returned length uses the count captured
                // before this call.
                buffer.EnsureData();
            }
        }
        return CachedNumber.Create(cursor.Remaining());
    }

    /// <summary>
    /// Returns record.Length, which this class treats as the starting byte of the window inside the
    /// buffer; ReadValue and WriteValue add the same value to every index.
    /// </summary>
    private ScriptValue2 GetByteOffsetProperty(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        PackedRecord4 view = thisObject as PackedRecord4;
        if (view == null)
        {
            ThrowHelper2.ThrowNotAllowed(this.target, StringDecoder2.GetString(1579484731) + string.Concat((object)thisObject));
        }
        BufferReaderFunctions.ReadCursor cursor = BufferReaderFunctions.CreateCursor(view, AccessMode.Ordered);
        if (cursor.IsInvalid())
        {
            ThrowHelper2.ThrowNotAllowed(this.target, StringDecoder2.GetString(1579484686));
        }
        ByteBuffer4 buffer = view.Handle;
        if (buffer != null)
        {
            buffer.EnsureData();
        }
        return CachedNumber.Create(view.Length);
    }

    /// <summary>
    /// Both 64-bit big-integer readers take the endianness flag from ElementAt with no fallback,
    /// whereas the other multi-byte readers use CachedBoolean.coog when argument 1 is absent.
    /// </summary>
    private ScriptValue2 GetBigInt64(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        return this.ReadValue(thisObject, MfnArrayExtensions.ElementAt(arguments, 0), MfnArrayExtensions.ElementAt(arguments, 1), TypedArrayKind.BigInt64);
    }

    private ScriptValue2 GetBigUint64(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        return this.ReadValue(thisObject, MfnArrayExtensions.ElementAt(arguments, 0), MfnArrayExtensions.ElementAt(arguments, 1), TypedArrayKind.BigUint64);
    }

    private ScriptValue2 GetFloat32(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        return this.ReadValue(thisObject, MfnArrayExtensions.ElementAt(arguments, 0), MfnArrayExtensions.ElementAtOrDefault(arguments, 1, CachedBoolean.coog), TypedArrayKind.Float32);
    }

    private ScriptValue2 GetFloat64(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        return this.ReadValue(thisObject, MfnArrayExtensions.ElementAt(arguments, 0), MfnArrayExtensions.ElementAtOrDefault(arguments, 1, CachedBoolean.coog), TypedArrayKind.Float64);
    }

    /// <summary>
    /// Single-byte kinds ignore any second argument and pass CachedBoolean.cooh, since byte order
    /// cannot change a one-byte value.
    /// </summary>
    private ScriptValue2 GetInt8(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        return this.ReadValue(thisObject, MfnArrayExtensions.ElementAt(arguments, 0), CachedBoolean.cooh, TypedArrayKind.Int8);
    }

    private ScriptValue2 GetInt16(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        return this.ReadValue(thisObject, MfnArrayExtensions.ElementAt(arguments, 0), MfnArrayExtensions.ElementAtOrDefault(arguments, 1, CachedBoolean.coog), TypedArrayKind.Int16);
    }

    private ScriptValue2 GetInt32(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        return this.ReadValue(thisObject, MfnArrayExtensions.ElementAt(arguments, 0), MfnArrayExtensions.ElementAtOrDefault(arguments, 1, CachedBoolean.coog), TypedArrayKind.Int32);
    }

    private ScriptValue2 GetUint8(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        return this.ReadValue(thisObject, MfnArrayExtensions.ElementAt(arguments, 0), CachedBoolean.cooh, TypedArrayKind.Uint8);
    }

    private ScriptValue2 GetUint16(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        return this.ReadValue(thisObject, MfnArrayExtensions.ElementAt(arguments, 0), MfnArrayExtensions.ElementAtOrDefault(arguments, 1, CachedBoolean.coog), TypedArrayKind.Uint16);
    }

    private ScriptValue2 GetUint32(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        return this.ReadValue(thisObject, MfnArrayExtensions.ElementAt(arguments, 0), MfnArrayExtensions.ElementAtOrDefault(arguments, 1, CachedBoolean.coog), TypedArrayKind.Uint32);
    }

    /// <summary>
    /// Writers take the index from argument 0, the value from argument 1 and the endianness flag
    /// from argument 2, so WriteValue's parameter order differs from the script argument order.
    /// </summary>
    private ScriptValue2 SetBigInt64(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        return this.WriteValue(thisObject, MfnArrayExtensions.ElementAt(arguments, 0), MfnArrayExtensions.ElementAt(arguments, 2), TypedArrayKind.BigInt64, MfnArrayExtensions.ElementAt(arguments, 1));
    }

    private ScriptValue2 SetBigUint64(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        return this.WriteValue(thisObject, MfnArrayExtensions.ElementAt(arguments, 0), MfnArrayExtensions.ElementAt(arguments, 2), TypedArrayKind.BigUint64, MfnArrayExtensions.ElementAt(arguments, 1));
    }

    private ScriptValue2 SetFloat32(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        return this.WriteValue(thisObject, MfnArrayExtensions.ElementAt(arguments, 0), MfnArrayExtensions.ElementAtOrDefault(arguments, 2, CachedBoolean.coog), TypedArrayKind.Float32, MfnArrayExtensions.ElementAt(arguments, 1));
    }

    private ScriptValue2 SetFloat64(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        return this.WriteValue(thisObject, MfnArrayExtensions.ElementAt(arguments, 0), MfnArrayExtensions.ElementAtOrDefault(arguments, 2, CachedBoolean.coog), TypedArrayKind.Float64, MfnArrayExtensions.ElementAt(arguments, 1));
    }

    private ScriptValue2 SetInt8(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        return this.WriteValue(thisObject, MfnArrayExtensions.ElementAt(arguments, 0), CachedBoolean.cooh, TypedArrayKind.Int8, MfnArrayExtensions.ElementAt(arguments, 1));
    }

    private ScriptValue2 SetInt16(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        return this.WriteValue(thisObject, MfnArrayExtensions.ElementAt(arguments, 0), MfnArrayExtensions.ElementAtOrDefault(arguments, 2, CachedBoolean.coog), TypedArrayKind.Int16, MfnArrayExtensions.ElementAt(arguments, 1));
    }

    private ScriptValue2 SetInt32(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        return this.WriteValue(thisObject, MfnArrayExtensions.ElementAt(arguments, 0), MfnArrayExtensions.ElementAtOrDefault(arguments, 2, CachedBoolean.coog), TypedArrayKind.Int32, MfnArrayExtensions.ElementAt(arguments, 1));
    }

    private ScriptValue2 SetUint8(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        return this.WriteValue(thisObject, MfnArrayExtensions.ElementAt(arguments, 0), CachedBoolean.cooh, TypedArrayKind.Uint8, MfnArrayExtensions.ElementAt(arguments, 1));
    }

    private ScriptValue2 SetUint16(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        return this.WriteValue(thisObject, MfnArrayExtensions.ElementAt(arguments, 0), MfnArrayExtensions.ElementAtOrDefault(arguments, 2, CachedBoolean.coog), TypedArrayKind.Uint16, MfnArrayExtensions.ElementAt(arguments, 1));
    }

    private ScriptValue2 SetUint32(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        return this.WriteValue(thisObject, MfnArrayExtensions.ElementAt(arguments, 0), MfnArrayExtensions.ElementAtOrDefault(arguments, 2, CachedBoolean.coog), TypedArrayKind.Uint32, MfnArrayExtensions.ElementAt(arguments, 1));
    }

    /// <summary>
    /// Converts the index and the endianness flag before looking at the buffer, and returns
    /// ScriptValue2.dpwy without reading when the record has no Handle. Otherwise it checks the
    /// window against the current buffer size and reads at an absolute buffer position.
    /// </summary>
    private ScriptValue2 ReadValue(ScriptValue2 thisObject, ScriptValue2 requestIndex, ScriptValue2 littleEndian, TypedArrayKind kind)
    {
        if (!(thisObject is PackedRecord4 view))
        {
            ThrowHelper2.ThrowNotAllowed(this.target, StringDecoder2.GetString(1579484811) + string.Concat(thisObject));
            return ScriptValue2.dpwy;
        }
        else
        {
            // The index is a uint relative to the record's window, not to the start of the whole
            // buffer.
            uint index = Checks.gapp(this.target, requestIndex);
            bool useLittleEndian = Checks.gaon(littleEndian);
            ByteBuffer4 buffer = view.Handle;
            if (buffer != null)
            {
                // Runs before the cursor is built, so GetItemCount measures the buffer after
                // EnsureData has run.
                buffer.EnsureData();
                uint viewOffset = view.Length;
                BufferReaderFunctions.ReadCursor cursor = BufferReaderFunctions.CreateCursor(view, AccessMode.Unordered);
                if (cursor.IsInvalid())
                {
                    ThrowHelper2.ThrowNotAllowed(this.target, StringDecoder2.GetString(1579484686));
                }
                long available = cursor.Remaining();
                byte elementSize = TypedArrayExtensions.GetByteSize(kind);
                // The sum is done in long, so a uint index near uint.MaxValue cannot wrap around
                // and pass the check. For example, with element size 4 and 10 bytes available,
                // index 6 passes (6 + 4 = 10) but index 7 is rejected (11 > 10).
                if ((long)index + (long)(ulong)elementSize > available)
                {
                    ThrowHelper2.ThrowNotAvailable(this.target, StringDecoder2.GetString(1579484686));
                }
                // Turns the window-relative index into an absolute buffer position; with
                // record.Length 16 and index 6, the read starts at byte 22.
                int position = (int)((long)index + (long)(ulong)viewOffset);
                return buffer.ReadNumber(position, kind, false, AccessMode.Unordered, new bool?(useLittleEndian)).GetValue();
            }
            return ScriptValue2.dpwy;
        }
    }

    /// <summary>
    /// Builds a cursor whose count is -1 when the buffer reports IsNull, which IsInvalid treats as
    /// invalid. Otherwise the count is the buffer's item count for the given access mode.
    /// </summary>
    private static BufferReaderFunctions.ReadCursor CreateCursor(PackedRecord4 view, AccessMode mode)
    {
        ByteBuffer4 buffer = view.Handle;
        return new BufferReaderFunctions.ReadCursor(view, (buffer.IsNull() ? (-1) : TypedArrayPrototype.GetItemCount(buffer, mode)));
    }

    /// <summary>
    /// Applies the same checks and position math as ReadValue, but also converts the value before
    /// the buffer is inspected. Kinds for which IsBigIntKind is true use gapf; all others use gaop.
    /// It returns ScriptValue2.dpwy in every case, including when the record has no Handle and
    /// nothing is written.
    /// </summary>
    private ScriptValue2 WriteValue(ScriptValue2 thisObject, ScriptValue2 requestIndex, ScriptValue2 littleEndian, TypedArrayKind kind, ScriptValue2 value)
    {
        PackedRecord4 view = thisObject as PackedRecord4;
        if (view == null)
        {
            ThrowHelper2.ThrowNotAllowed(this.target, StringDecoder2.GetString(1579484811) + thisObject);
        }
        uint index = Checks.gapp(this.target, requestIndex);
        // Conversion order is index, then value, then endianness, all before EnsureData and the
        // bounds check, so the check sees the buffer as it is after every argument has been
        // converted.
        NumericValue6 numericValue = ((TypedArrayExtensions.IsBigIntKind(kind) ? ((NumericValue6)Checks.gapf(value)) : ((NumericValue6)Checks.gaop(value))));
        bool useLittleEndian = Checks.gaon(littleEndian);
        ByteBuffer4 buffer = view.Handle;
        if (buffer != null)
        {
            buffer.EnsureData();
            uint viewOffset = view.Length;
            BufferReaderFunctions.ReadCursor cursor = BufferReaderFunctions.CreateCursor(view, AccessMode.Unordered);
            if (cursor.IsInvalid())
            {
                ThrowHelper2.ThrowNotAllowed(this.target, StringDecoder2.GetString(1579484686));
            }
            long available = cursor.Remaining();
            byte elementSize = TypedArrayExtensions.GetByteSize(kind);
            if ((long)index + (long)(ulong)elementSize > available)
            {
                ThrowHelper2.ThrowNotAvailable(this.target, StringDecoder2.GetString(1579484686));
            }
            // Same absolute position as in ReadValue: record.Length plus the index, computed in
            // long before narrowing to int.
            int position = (int)((long)index + (long)(ulong)viewOffset);
            buffer.WriteNumber(position, kind, numericValue, false, AccessMode.Unordered, new bool?(useLittleEndian));
        }
        return ScriptValue2.dpwy;
    }

    internal partial struct ReadCursor
    {
        /// <summary>
        /// Pairs a record with its buffer's byte count, or with -1 when there is no buffer; the
        /// count is stored with SetOffset and read back with GetOffset.
        /// </summary>
        public ReadCursor(PackedRecord4 record, int byteCount)
        {
            // Assigns every field before the setters are called on this, as C# requires a struct
            // constructor to do before calling instance methods.
            this = default(BufferReaderFunctions.ReadCursor);
            this.SetBuffer(record);
            this.SetOffset(byteCount);
        }

        /// <summary>
        /// Reports the window as out of range when the buffer is missing (count -1), when
        /// record.Length starts past the count, or when the end exceeds the count. The end is the
        /// start plus record.Offset, except that an Offset of uint.MaxValue means the window runs
        /// to the buffer's end, so the end equals the count. Example: start 4, Offset 8 and count
        /// 10 give end 12, which is invalid; with count 16 the window is valid.
        /// </summary>
        public bool IsInvalid()
        {
            PackedRecord4 record = this.GetBuffer();
            int count = this.GetOffset();
            if (count == -1)
            {
                return true;
            }
            uint start = record.Length;
            long end;
            if (record.Offset == uint.MaxValue)
            {
                end = (long)count;
            }
            else
            {
                // Adding in long keeps the start plus a large Offset from wrapping around as uint.
                end = (long)(ulong)start + (long)(ulong)record.Offset;
            }
            if ((long)(ulong)start > count || end > count)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the fixed Offset when one is set; otherwise it returns the count minus the
        /// start, for example 10 - 4 = 6. Callers check IsInvalid first, because a count of -1
        /// would make the result negative.
        /// </summary>
        public long Remaining()
        {
            PackedRecord4 record = this.GetBuffer();
            if (record.Offset != uint.MaxValue)
            {
                return (long)(ulong)record.Offset;
            }
            uint start = record.Length;
            return (long)this.GetOffset() - (long)(ulong)start;
        }

        public PackedRecord4 GetBuffer()
        {
            return this.fadg;
        }

        private void SetBuffer(PackedRecord4 record)
        {
            this.fadg = record;
        }

        public int GetOffset()
        {
            return this.fadh;
        }

        private void SetOffset(int value)
        {
            this.fadh = value;
        }

        /// <summary>
        /// Lets a cursor be unpacked into its record and count in a deconstruction.
        /// </summary>
        public void Deconstruct(out PackedRecord4 record, out int byteCount)
        {
            record = this.GetBuffer();
            byteCount = this.GetOffset();
        }
    }
}
