/*
 * Builds the number constructor, its NumberPrototype and the static members that RegisterConstants
 * installs. RegisterConstants adds read-only numeric constants and static check functions. It also
 * adds two parse functions taken from Dispatcher. IsFinite, IsInteger, IsNaN and IsSafeInteger
 * each return false for any argument that is not already a CachedNumber, without converting it.
 * Calling the constructor goes through ReportError to ConvertArgument, which returns a plain
 * CachedNumber. CreateNumber instead wraps a number in a NumberNode that uses the stored library
 * as its prototype.
 */
using System;
#nullable disable

///<summary>
/// The number constructor with its constants and checks.
///</summary>
internal sealed class NumberBuiltins : FunctionBase2
{
    private static readonly InternedText functionName;

    /// <summary>
    /// Set once by the constructor, and read by the prototype property and by CreateNumber.
    /// </summary>
    private NumberPrototype library;

    public NumberBuiltins(Context6 engine, ContextState state, FunctionPrototype functionPrototype, ObjectPrototype objectPrototype)
        : base(engine, state, functionName)
    {
        Prototype = functionPrototype;
        SetLibrary(new NumberPrototype(engine, state, this, objectPrototype));
        // The constructor reports a length of one.
        LengthProperty = new ValueDescriptor(CachedNumber.One, BindingFlags2.Configurable);
        PrototypeProperty = new ValueDescriptor(GetLibrary(), BindingFlags2.AllForbidden);
    }

    static NumberBuiltins()
    {
        functionName = new InternedText(StringDecoder2.GetString(1580387614));
    }

    protected override void RegisterConstants()
    {
        var properties = new ArgumentList(15, false);
        properties[(CachedString)StringDecoder2.GetString(1580838158)] = new ValueDescriptor(new ValueDescriptor((ScriptValue2)double.MaxValue, BindingFlags2.AllForbidden));
        // double.Epsilon is the smallest positive subnormal double, about 4.94e-324.
        properties[(CachedString)StringDecoder2.GetString(1580838174)] = new ValueDescriptor(new ValueDescriptor((ScriptValue2)double.Epsilon, BindingFlags2.AllForbidden));
        properties[(CachedString)StringDecoder2.GetString(1580384108)] = new ValueDescriptor(new ValueDescriptor((ScriptValue2)double.NaN, BindingFlags2.AllForbidden));
        properties[(CachedString)StringDecoder2.GetString(1580890164)] = new ValueDescriptor(new ValueDescriptor((ScriptValue2)double.NegativeInfinity, BindingFlags2.AllForbidden));
        properties[(CachedString)StringDecoder2.GetString(1580890332)] = new ValueDescriptor(new ValueDescriptor((ScriptValue2)double.PositiveInfinity, BindingFlags2.AllForbidden));
        // 2.220446049250313e-16 equals 2^-52, the gap between 1 and the next double.
        properties[(CachedString)StringDecoder2.GetString(1579509008)] = new ValueDescriptor(new ValueDescriptor((ScriptValue2)2.220446049250313e-16, BindingFlags2.AllForbidden));
        // Plus or minus 9007199254740991, which is 2^53 − 1, bounds the integers that a double
        // holds exactly.
        properties[(CachedString)StringDecoder2.GetString(1579509030)] = new ValueDescriptor(new ValueDescriptor((ScriptValue2)(-9007199254740991L), BindingFlags2.AllForbidden));
        properties[(CachedString)StringDecoder2.GetString(1579509199)] = new ValueDescriptor(new ValueDescriptor((ScriptValue2)9007199254740991L, BindingFlags2.AllForbidden));
        properties[(CachedString)StringDecoder2.GetString(1580890873)] = new ValueDescriptor(new CallbackFunction(GetEngine(), StringDecoder2.GetString(1580890873), IsFinite, 1, BindingFlags2.Configurable), true, false, true);
        properties[(CachedString)StringDecoder2.GetString(1579509204)] = new ValueDescriptor(new CallbackFunction(GetEngine(), StringDecoder2.GetString(1579509204), IsInteger, 1, BindingFlags2.Configurable), true, false, true);
        properties[(CachedString)StringDecoder2.GetString(1580890853)] = new ValueDescriptor(new CallbackFunction(GetEngine(), StringDecoder2.GetString(1580890853), IsNaN, 1, BindingFlags2.Configurable), true, false, true);
        properties[(CachedString)StringDecoder2.GetString(1579509220)] = new ValueDescriptor(new CallbackFunction(GetEngine(), StringDecoder2.GetString(1579509220), IsSafeInteger, 1, BindingFlags2.Configurable), true, false, true);
        // Both parse functions come from Dispatcher and report a length of zero.
        properties[(CachedString)StringDecoder2.GetString(1580890842)] = new ValueDescriptor(new CallbackFunction(GetEngine(), StringDecoder2.GetString(1580890842), Dispatcher.ParseFloat, 0, BindingFlags2.Configurable), true, false, true);
        properties[(CachedString)StringDecoder2.GetString(1580890821)] = new ValueDescriptor(new CallbackFunction(GetEngine(), StringDecoder2.GetString(1580890821), Dispatcher.ParseInt, 0, BindingFlags2.Configurable), true, false, true);
        SetProperties(properties);
    }

    private static ScriptValue2 IsFinite(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        // A string such as "5" is not a CachedNumber, so it gives false here rather than being
        // converted.
        var number = MfnArrayExtensions.ElementAt(arguments, 0) as CachedNumber;
        if (number == null)
        {
            return (ScriptValue2)false;
        }

        if (!double.IsInfinity(number.Value) && !double.IsNaN(number.Value))
        {
            return CachedBoolean.True;
        }

        return CachedBoolean.False;
    }

    private static ScriptValue2 IsInteger(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        var number = MfnArrayExtensions.ElementAt(arguments, 0) as CachedNumber;
        if (number == null)
        {
            return (ScriptValue2)false;
        }

        // Infinity and NaN are rejected before ToInteger is called.
        if (double.IsInfinity(number.Value) || double.IsNaN(number.Value))
        {
            return CachedBoolean.False;
        }

        // The result is true only when ToInteger leaves the value unchanged.
        return (ScriptValue2)(Checks.ToInteger(number) == number.Value);
    }

    private static ScriptValue2 IsNaN(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        var number = MfnArrayExtensions.ElementAt(arguments, 0) as CachedNumber;
        if (number == null)
        {
            return (ScriptValue2)false;
        }

        // Only a real NaN number gives true, so a non-number argument gives false rather than
        // true.
        return (ScriptValue2)double.IsNaN(number.Value);
    }

    private static ScriptValue2 IsSafeInteger(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        var number = MfnArrayExtensions.ElementAt(arguments, 0) as CachedNumber;
        if (number == null)
        {
            return (ScriptValue2)false;
        }

        if (double.IsInfinity(number.Value) || double.IsNaN(number.Value))
        {
            return CachedBoolean.False;
        }

        double integer = Checks.ToInteger(number);
        // A value with a fractional part fails this test before the range check is made.
        if (integer != number.Value)
        {
            return (ScriptValue2)false;
        }

        // The bound is 2^53 − 1. For example, 9007199254740992 (2^53) passes the integer test but
        // is above the bound, so the result is false.
        return (ScriptValue2)(Math.Abs(integer) <= 9.007199254740991e+15);
    }

    public override ScriptValue2 ReportError(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        // A direct call returns a primitive number from ConvertArgument, not a NumberNode.
        return ConvertArgument(arguments);
    }

    private static CachedNumber ConvertArgument(ScriptValue2[] arguments)
    {
        // With no arguments the result stays zero.
        CachedNumber result = CachedNumber.Zero;
        if (arguments.Length != 0)
        {
            // ToNumeric is expected to give either a big integer or a number, and the cast below
            // relies on that.
            ScriptValue2 value = Checks.ToNumeric(arguments[0]);
            if (BigNumberHelper.IsBigInt(value))
            {
                // A big integer is converted straight to the nearest double, so values outside
                // the long range keep their magnitude.
                result = CachedNumber.Create((double)((BigIntValues)value).Value);
            }
            else
            {
                result = (CachedNumber)value;
            }
        }

        return result;
    }

    internal NumberPrototype GetLibrary()
    {
        return library;
    }

    private void SetLibrary(NumberPrototype value)
    {
        library = value;
    }

    /// <summary>
    /// GetLibrary must already be set, which the constructor does, so that the node receives the
    /// number prototype.
    /// </summary>
    public NumberNode CreateNumber(CachedNumber number)
    {
        var node = new NumberNode(GetEngine(), number);
        node.Prototype = GetLibrary();
        return node;
    }
}
