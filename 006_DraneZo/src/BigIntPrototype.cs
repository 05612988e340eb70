/*
 * Fills an object with four string-keyed entries and one symbol-keyed entry: a stored constructor,
 * two callbacks that format a value as text, and a callback that returns the underlying value.
 * Every callback resolves its this value the same way. A BigIntValues is accepted as is, a
 * BigIntLiteral is unwrapped through GetValue, and anything else goes to
 * ThrowHelper2.ThrowNotAllowed. Formatting reads the BigInteger held in dkka. It renders that
 * number with the invariant culture, or digit by digit for radixes other than 10.
 */
using System;
using System.Globalization;
using System.Numerics;

internal sealed class BigIntPrototype : ProxyBase2 {
    private readonly BigIntegerFunction bigIntConstructor;

    /// <summary>
    /// The object prototype becomes this object's fkmh, and the constructor reference is used only
    /// for the first entry that RegisterFunctions adds.
    /// </summary>
    internal BigIntPrototype(Context6 context, BigIntegerFunction constructor, ObjectPrototype objectPrototype) : base(context, context.fiuc()) {
        this.fkmh = objectPrototype;
        this.bigIntConstructor = constructor;
    }

    protected override void RegisterFunctions() {
        // The 4 here matches the four entries set below, which all get the descriptor flags (true,
        // false, true); the symbol entry further down uses (false, false, true).
        ArgumentList properties = new ArgumentList(4, false);
        properties[(CachedString)StringDecoder2.GetString(1580891039)] = new ValueDescriptor((ScriptValue2)this.bigIntConstructor, new bool?(true), new bool?(false), new bool?(true));
        // All three callbacks declare a length of 0; ToRadixString still reads args[0] as its
        // optional radix.
        properties[(CachedString)StringDecoder2.GetString(1580888417)] = new ValueDescriptor((ScriptValue2)new CallbackFunction(this.fkmm(), StringDecoder2.GetString(1580888417), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(this.ToRadixString), 0, BindingFlags2.Configurable), new bool?(true), new bool?(false), new bool?(true));
        properties[(CachedString)StringDecoder2.GetString(1580888438)] = new ValueDescriptor((ScriptValue2)new CallbackFunction(this.fkmm(), StringDecoder2.GetString(1580888438), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(this.ToInvariantString), 0, BindingFlags2.Configurable), new bool?(true), new bool?(false), new bool?(true));
        // Same logic as GetPrimitiveValue: a BigIntLiteral yields its GetValue result and a
        // BigIntValues is returned unchanged, whereas ToBigIntValue tests the two types in the
        // opposite order.
        properties[(CachedString)StringDecoder2.GetString(1580889037)] = new ValueDescriptor((ScriptValue2)new CallbackFunction(this.fkmm(), StringDecoder2.GetString(1580889037), (Func<ScriptValue2, ScriptValue2[], ScriptValue2>)((thisObject, args) =>
        {
            switch (thisObject)
            {
                case BigIntLiteral literal when (object)literal != null:
                    return literal.GetValue();
                default:
                    if (!(thisObject is BigIntValues))
                    {
                        ThrowHelper2.ThrowNotAllowed(target, null);

                        return null;
                    }
                    else
                        return thisObject;

            }
        }), 0, BindingFlags2.Configurable),
        new bool?(true), new bool?(false), new bool?(true));
        // fkmv receives the string-keyed entries, and fkmw below receives the single entry keyed
        // by NameRegistry3.Builtin12, whose value is a plain string.
        this.fkmv(properties);
        ExportTable symbols = new ExportTable(1);
        symbols[NameRegistry3.Builtin12] = new ValueDescriptor((ScriptValue2)StringDecoder2.GetString(1579498182), new bool?(false), new bool?(false), new bool?(true));
        this.fkmw(symbols);
    }

    /// <summary>
    /// Uses the same format string and culture as the radix-10 branch of ToRadixString, so both
    /// give the same text for any value.
    /// </summary>
    private ScriptValue2 ToInvariantString(ScriptValue2 thisObject, ScriptValue2[] args)
    {
        MfnArrayExtensions.ElementAt(args, 0);
        MfnArrayExtensions.ElementAt(args, 1);
        BigInteger bigInteger = this.ToBigIntValue(thisObject).dkka;
        return (ScriptValue2)bigInteger.ToString(StringDecoder2.GetString(1580666656), (IFormatProvider)CultureInfo.InvariantCulture);
    }

    private ScriptValue2 GetPrimitiveValue(ScriptValue2 thisObject, ScriptValue2[] args)
    {
        switch (thisObject)
        {
            case BigIntLiteral literal when (object)literal != null:
                return literal.GetValue();
            default:
                if (!(thisObject is BigIntValues))
                {
                    ThrowHelper2.ThrowNotAllowed(target, null);

                    return null;
                }
                return thisObject;
        }
    }

    private ScriptValue2 ToRadixString(ScriptValue2 thisObject, ScriptValue2[] args)
    {
        BigIntValues value = this.ToBigIntValue(thisObject);
        ScriptValue2 radixArgument = MfnArrayExtensions.ElementAt(args, 0);
        // If BigNumberHelper.ewzz returns true for the argument, the radix is 10; otherwise the
        // result of Checks.gaou is cast to int.
        int radix = (BigNumberHelper.ewzz(radixArgument) ? 10 : ((int)Checks.gaou(radixArgument)));
        // Only radixes 2 through 36 are accepted, which keeps each remainder used as an index
        // below at 35 or less.
        if (radix < 2 || radix > 36)
        {
            ContextState context = target;
            
            ThrowHelper2.ThrowNotAvailable(context, StringDecoder2.GetString(1579484484));
        }
        BigInteger number = value.dkka;
        // Zero returns fixed text before the loop, because the loop runs only while number is
        // positive and would append no digits for zero.
        if (number == BigInteger.Zero)
        {
            return InternedText.WellKnownText11;
        }
        if (radix == 10)
        {
            return (ScriptValue2)number.ToString(StringDecoder2.GetString(1580666656), (IFormatProvider)CultureInfo.InvariantCulture);
        }
        // The sign is removed first because BigInteger % keeps the dividend's sign, so a negative
        // number would give negative remainders and negative indexes.
        bool negative = number < 0L;
        if (negative)
        {
            number = -number;
        }
        MessageBuilder builder = new MessageBuilder(new BufferSegment<char>(new char[64]));
        // Example: -10 in radix 2 becomes 10, and the remainders come out 0, 1, 0, 1 as number
        // goes 5, 2, 1, 0. Digits are therefore appended least significant first, and the '-'
        // comes after them, before drvr is called.
        while (number > 0L)
        {
            int index = (int)(number % radix);
            builder.drvu(StringDecoder2.GetString(1579484515)[index]);
            number /= radix;
        }
        if (negative)
        {
            builder.drvu('-');
        }
        builder.drvr();
        return (ScriptValue2)builder.ToString();
    }

    /// <summary>
    /// Accepts a BigIntValues unchanged or takes a BigIntLiteral's GetValue result; any other type
    /// is passed to ThrowNotAllowed and the method returns null.
    /// </summary>
    private BigIntValues ToBigIntValue(ScriptValue2 thisObject)
    {
        switch (thisObject)
        {
            case BigIntValues value when (object)value != null:
                return value;
            default:
                if (!(thisObject is BigIntLiteral))
                {
                    ThrowHelper2.ThrowNotAllowed(target, null);

                    return null;
                }
                return ((BigIntLiteral)thisObject).GetValue();
        }
    }
}
