/*
 * Defines the prototype members for buffer objects backed by CountLimitedNode: three read-only
 * accessors (length, resizable flag, maximum length), Resize and Slice functions, the constructor,
 * and a symbol-keyed string. Every native function first passes its receiver through
 * RequireBuffer. RequireBuffer rejects anything that is not a CountLimitedNode or whose
 * IsFixedSize returns false. Slice clamps its start and end against the current length and builds
 * the result through the species constructor. It then checks that result and copies the selected
 * range into it with Array.Copy.
 */
using System;

internal sealed class ArrayMethods : ProxyBase2
{
    private readonly CustomFunctionElement constructorFunction;

    internal ArrayMethods(Context6 context, CustomFunctionElement constructorFunction, ObjectPrototype prototype) : base(context, context.GetState())
    {
        this.prototype = prototype;
        this.constructorFunction = constructorFunction;
    }

    protected override void DefineMembers()
    {
        var properties = new ArgumentList(3, false);
        // A LinkedShape with a getter callback and ScriptValue2.Undefined as its other part, so
        // the property can be read but has no setter function.
        properties[(CachedString)StringDecoder2.GetString(1580448207)] = new LinkedShape(new CallbackFunction(engine, StringDecoder2.GetString(1579497958), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(GetByteLength), 0, BindingFlags2.Configurable), ScriptValue2.Undefined, BindingFlags2.Configurable);
        properties[WellKnownKeys.Constructor] = new ValueDescriptor(constructorFunction, BindingFlags2.Configurable | BindingFlags2.Writable | BindingFlags2.Special);
        properties[(CachedString)StringDecoder2.GetString(1579510458)] = new LinkedShape(new CallbackFunction(engine, StringDecoder2.GetString(1579513163), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(GetResizable), 0, BindingFlags2.Configurable), ScriptValue2.Undefined, BindingFlags2.Configurable);
        properties[(CachedString)StringDecoder2.GetString(1580288316)] = new ValueDescriptor(new CallbackFunction(engine, StringDecoder2.GetString(1580288316), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(Resize), 1, BindingFlags2.Configurable), BindingFlags2.Configurable | BindingFlags2.Writable | BindingFlags2.Special);
        properties[(CachedString)StringDecoder2.GetString(1579498716)] = new LinkedShape(new CallbackFunction(engine, StringDecoder2.GetString(1579497903), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(GetMaxByteLength), 0, BindingFlags2.Configurable), ScriptValue2.Undefined, BindingFlags2.Configurable);
        properties[(CachedString)StringDecoder2.GetString(1580448251)] = new ValueDescriptor(new CallbackFunction(GetRealm(), StringDecoder2.GetString(1580448251), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(Slice), 2, BindingFlags2.Configurable), BindingFlags2.Configurable | BindingFlags2.Writable);
        SetProperties(properties);
        var symbols = new ExportTable(1);
        symbols[NameRegistry3.Builtin12] = new ValueDescriptor((ScriptValue2)StringDecoder2.GetString(1579485609), BindingFlags2.Configurable);
        SetSymbols(symbols);
    }

    /// <summary>
    /// messageId picks the error text from the string table, and the receiver's text is appended to
    /// it; a null receiver contributes nothing after the message.
    /// </summary>
    private CountLimitedNode RequireBuffer(ScriptValue2 value, int messageId)
    {
        var buffer = value as CountLimitedNode;
        if (buffer == null || !buffer.IsFixedSize())
        {
            ThrowHelper2.ThrowNotAllowed(target, StringDecoder2.GetString(messageId) + value?.ToString());
        }
        return buffer;
    }

    private CachedNumber GetByteLength(ScriptValue2 thisObj, ScriptValue2[] args)
    {
        var buffer = RequireBuffer(thisObj, 1579513172);
        return CachedNumber.Create(buffer.GetLength());
    }

    private CountLimitedNode Slice(ScriptValue2 thisObj, ScriptValue2[] args)
    {
        var buffer = RequireBuffer(thisObj, 1579513105);
        // EnsureData is called before the length and backing array are read.
        buffer.EnsureData();
        var start = MfnArrayExtensions.ElementAt(args, 0);
        var end = MfnArrayExtensions.ElementAt(args, 1);
        int length = buffer.GetLength();
        // Relative start is clamped into [0, length]: with length 10, -3 gives 7, 15 gives 10 and
        // negative infinity gives 0.
        double relativeStart = Checks.ToIntegerOrInfinity(start);
        int first;
        if (relativeStart == double.NegativeInfinity)
        {
            first = 0;
        }
        else if (relativeStart < 0d)
        {
            first = (int)Math.Max(length + relativeStart, 0d);
        }
        else
        {
            first = (int)Math.Min(relativeStart, (double)length);
        }
        double relativeEnd;
        // An undefined end means "up to the current length"; any other value is clamped exactly
        // like the start, so with length 10 an end of -2 gives 8.
        if (BigNumberHelper.IsUndefined(end))
        {
            relativeEnd = length;
        }
        else
        {
            relativeEnd = Checks.ToIntegerOrInfinity(end);
        }
        int final;
        if (relativeEnd == double.NegativeInfinity)
        {
            final = 0;
        }
        else if (relativeEnd < 0d)
        {
            final = (int)Math.Max(length + relativeEnd, 0d);
        }
        else
        {
            final = (int)Math.Min(relativeEnd, (double)length);
        }
        // A start past the end yields zero length rather than a negative one: first 7 and final 4
        // give 0.
        int newLength = Math.Max(final - first, 0);
        // The result is made through the species constructor of the source, falling back to the
        // realm's default constructor, with the new length as its only argument.
        var result = ArrayObject.Construct(ArrayObject.GetSpeciesConstructor(buffer, target.GetConfig().GetDefaultConstructor()), new ScriptValue2[] { CachedNumber.Create(newLength) }, null) as CountLimitedNode;
        // The constructed result must be a fixed-size, non-null CountLimitedNode distinct from the
        // source and at least newLength long; any failure throws without a message.
        if (result == null)
        {
            ThrowHelper2.ThrowNotAllowed(target, null);
        }
        if (!result.IsFixedSize())
        {
            ThrowHelper2.ThrowNotAllowed(target, null);
        }
        if (result.IsNull())
        {
            ThrowHelper2.ThrowNotAllowed(target, null);
        }
        if (ReferenceEquals(result, buffer))
        {
            ThrowHelper2.ThrowNotAllowed(target, null);
        }
        if (result.GetLength() < newLength)
        {
            ThrowHelper2.ThrowNotAllowed(target, null);
        }
        if (result.IsNull())
        {
            ThrowHelper2.ThrowNotAllowed(target, null);
        }
        // Copies newLength elements from position first into the start of the result: first 2 and
        // final 5 copy source elements 2, 3 and 4 into result positions 0 to 2.
        Array.Copy(buffer.GetBuffer(), first, result.GetBuffer(), 0, newLength);
        return result;
    }

    private ScriptValue2 GetResizable(ScriptValue2 thisObj, ScriptValue2[] args)
    {
        var buffer = RequireBuffer(thisObj, 1579513303);
        // The resizable flag is the negation of HasNoLimit.
        return (ScriptValue2)!buffer.HasNoLimit();
    }

    private ScriptValue2 Resize(ScriptValue2 thisObj, ScriptValue2[] args)
    {
        var buffer = RequireBuffer(thisObj, 1579513248);
        var newLengthArg = MfnArrayExtensions.ElementAt(args, 0);
        // The requested length is converted with Checks.ToIndex before the buffer is touched.
        uint newLength = Checks.ToIndex(target, newLengthArg);
        buffer.EnsureData();
        buffer.SetLength(newLength);
        return ScriptValue2.Undefined;
    }

    private ScriptValue2 GetMaxByteLength(ScriptValue2 thisObj, ScriptValue2[] args)
    {
        var buffer = RequireBuffer(thisObj, 1579512945);
        // A null buffer reports 0 whatever its limit settings.
        if (buffer.IsNull())
        {
            return CachedNumber.Zero;
        }
        int length;
        // A limited buffer reports MaxLength, or 0 when that is unset; an unlimited one reports
        // its current length instead.
        if (!buffer.HasNoLimit())
        {
            length = buffer.MaxLength.GetValueOrDefault();
        }
        else
        {
            length = buffer.GetLength();
        }
        return (ScriptValue2)(long)length;
    }
}
