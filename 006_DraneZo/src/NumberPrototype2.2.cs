/*
 * Builds a script number object. The constructor stores a read-only prototype link and five
 * constant numbers under looked-up names, and Attach adds five named NumberPrototype functions to
 * the parent node. RegisterVisitor either returns a new number or writes the value into a given
 * target. The remaining methods format the receiver's number. ToFixed and ToPrecision hand NaN and
 * infinities to ToStringRadix, and out-of-range digit counts become range errors wrapped in
 * ScriptException.
 */
using System;
using System.Globalization;

[Serializable]
internal sealed class NumberPrototype2 : ControlBase
{
    /// <summary>
    /// Digit characters indexed by remainder. The table's length is also the largest radix that
    /// ToStringRadix accepts.
    /// </summary>
    private static char[] digits = StringTable5.Lookup(-844929152).ToCharArray();

    public NumberPrototype2(IPageContext2 context)
        : base(context)
    {
        SetName(StringTable5.Lookup(-844929189));
        // The prototype link is read-only, hidden from enumeration and cannot be deleted.
        Put(NamedListNode.PrototypeName, (BoundValue)context.GetObjectFactory().CreateConstructor(this), ParameterKind.ReadOnly | ParameterKind.DontEnum | ParameterKind.DontDelete);
        Put(StringTable5.Lookup(-844375293), CreateNumber(double.MaxValue));
        // double.Epsilon is the smallest positive double.
        Put(StringTable5.Lookup(-844375277), CreateNumber(double.Epsilon));
        Put(StringTable5.Lookup(-844951379), CreateNumber(double.NaN));
        Put(StringTable5.Lookup(-844386260), CreateNumber(double.NegativeInfinity));
        Put(StringTable5.Lookup(-844386108), CreateNumber(double.PositiveInfinity));
    }

    public override void Attach(IPageContext2 context)
    {
        ScriptValue prototype = GetParentNode();
        // Each of the five entries is a separate NumberPrototype. It is built with the same
        // looked-up name as its key and the parent node as owner, and is hidden from enumeration.
        prototype.Put(StringTable5.Lookup(-844386471), new NumberPrototype(context, StringTable5.Lookup(-844386471), prototype), ParameterKind.DontEnum);
        prototype.Put(StringTable5.Lookup(-844386454), new NumberPrototype(context, StringTable5.Lookup(-844386454), prototype), ParameterKind.DontEnum);
        prototype.Put(StringTable5.Lookup(-844375261), new NumberPrototype(context, StringTable5.Lookup(-844375261), prototype), ParameterKind.DontEnum);
        prototype.Put(StringTable5.Lookup(-844375243), new NumberPrototype(context, StringTable5.Lookup(-844375243), prototype), ParameterKind.DontEnum);
        prototype.Put(StringTable5.Lookup(-844375103), new NumberPrototype(context, StringTable5.Lookup(-844375103), prototype), ParameterKind.DontEnum);
    }

    public DoubleConstant CreateNumber(double value)
    {
        return new DoubleConstant(value, GetParentNode());
    }

    public DoubleConstant CreateNumber()
    {
        return CreateNumber(0.0);
    }

    public override BoundValue RegisterVisitor(IExecutionContext context, ConfigContext target, BoundValue[] arguments)
    {
        // With no target, or when the target is the context's trace object, a fresh number is
        // created and resolved. Otherwise the given target is updated in place. A missing argument
        // means 0.
        if (target == null || (target as IPageContext2) == context.GetTrace())
        {
            if (arguments.Length > 0)
            {
                return context.Resolve(CreateNumber(arguments[0].GetNumber()));
            }

            return context.Resolve(CreateNumber(0.0));
        }

        if (arguments.Length > 0)
        {
            target.SetValue(arguments[0].GetNumber());
        }
        else
        {
            target.SetValue(0);
        }

        return context.Resolve(target);
    }

    public BoundValue ToStringDefault(BoundValue thisValue, BoundValue[] arguments)
    {
        // Ignores its arguments, so the radix stays at 10.
        return ToStringRadix(thisValue, new BoundValue[0]);
    }

    public BoundValue ToStringRadix(BoundValue thisValue, BoundValue[] arguments)
    {
        // NaN and the infinities are matched against the constants stored on this object, or by
        // value, before any radix is parsed.
        if (thisValue == this[StringTable5.Lookup(-844951379)] || double.IsNaN(thisValue.GetNumber()))
        {
            return GetSource().GetLiterals().CreateLiteral(StringTable5.Lookup(-844951379));
        }

        if (thisValue == this[StringTable5.Lookup(-844386260)] || double.IsNegativeInfinity(thisValue.GetNumber()))
        {
            return GetSource().GetLiterals().CreateLiteral(StringTable5.Lookup(-844375073));
        }

        if (thisValue == this[StringTable5.Lookup(-844386108)] || double.IsPositiveInfinity(thisValue.GetNumber()))
        {
            return GetSource().GetLiterals().CreateLiteral(StringTable5.Lookup(-844126000));
        }

        int radix = 10;
        // An undefined first argument also leaves the radix at 10.
        if (arguments.Length > 0 && arguments[0] != UndefinedValue.Instance)
        {
            // The cast truncates toward zero, so 2.9 gives radix 2.
            radix = (int)arguments[0].GetNumber();
        }

        if (radix < 2 || radix > digits.Length)
        {
            throw new ScriptException(GetSource().GetRangeErrors().Create(string.Format(CultureInfo.InvariantCulture, "radix must be between 2 and {0}", digits.Length)));
        }

        // Truncation to long drops any fraction for non-decimal radixes, while radix 10 formats
        // the full double.
        long value = (long)thisValue.GetNumber();
        if (radix == 10)
        {
            return GetSource().GetLiterals().CreateLiteral(thisValue.GetNumber().ToString(CultureInfo.InvariantCulture).ToLower());
        }

        // The negation is written as -(value + 1) + 1 so that long.MinValue still converts:
        // -(MinValue + 1) is long.MaxValue, and adding 1 in ulong gives 2^63.
        ulong remaining = (value < 0) ? ((ulong)(-(value + 1)) + 1UL) : (ulong)value;
        int length = 0;
        // The 65 slots hold up to 64 base-2 digits plus a sign.
        char[] buffer = new char[65];
        // Digits fill from the right end. For value 10 in radix 2 the remainders are 0, 1, 0, 1,
        // which read left to right as digits[1], digits[0], digits[1], digits[0].
        for (length = 0; length <= 64 && remaining != 0UL; length++)
        {
            buffer[buffer.Length - length - 1] = digits[(int)(remaining % (ulong)radix)];
            remaining /= (ulong)radix;
        }

        if (value < 0)
        {
            // The sign goes just left of the highest digit, and length grows to include it.
            buffer[buffer.Length - length++ - 1] = '-';
        }

        return GetSource().GetLiterals().CreateLiteral(new string(buffer, buffer.Length - length, length).ToLower());
    }

    public BoundValue ToExponential(BoundValue thisValue, BoundValue[] arguments)
    {
        int fractionDigits = 0;
        if (arguments.Length > 0)
        {
            // Convert.ToInt32 rounds to the nearest integer with halves going to even, so 2.5
            // becomes 2. Values outside the int range throw OverflowException before the range
            // check.
            fractionDigits = Convert.ToInt32(arguments[0].GetNumber());
        }

        if (fractionDigits > 20 || fractionDigits < 0)
        {
            throw new ScriptException(GetSource().GetRangeErrors().Create(StringTable5.Lookup(-844375057)));
        }

        // Only a value equal under == to the source's NaN value is caught here. Other NaN or
        // infinite values go on to number formatting.
        if (thisValue == GetSource().GetNaNValue())
        {
            return GetSource().GetLiterals().CreateLiteral(thisValue.ToString());
        }

        // The format is a looked-up prefix followed by the digit count.
        return GetSource().GetLiterals().CreateLiteral(thisValue.GetNumber().ToString(StringTable5.Lookup(-844883826) + fractionDigits, CultureInfo.InvariantCulture));
    }

    public BoundValue ToFixed(BoundValue thisValue, BoundValue[] arguments)
    {
        if (double.IsInfinity(thisValue.GetNumber()) || double.IsNaN(thisValue.GetNumber()))
        {
            return ToStringRadix(thisValue, new BoundValue[0]);
        }

        // Without an argument, 16 fraction digits are used.
        int fractionDigits = 16;
        if (arguments.Length > 0)
        {
            fractionDigits = Convert.ToInt32(arguments[0].GetNumber());
        }

        if (fractionDigits > 20 || fractionDigits < 0)
        {
            throw new ScriptException(GetSource().GetRangeErrors().Create(StringTable5.Lookup(-844375057)));
        }

        // The format is a looked-up prefix, then one '0' per fraction digit, then a looked-up
        // suffix. With 2 digits the middle part is "00".
        string format = StringTable5.Lookup(-844375121) + new string('0', fractionDigits) + StringTable5.Lookup(-844375114);
        return GetSource().GetLiterals().CreateLiteral(thisValue.GetNumber().ToString(format, CultureInfo.InvariantCulture));
    }

    public BoundValue ToPrecision(BoundValue thisValue, BoundValue[] arguments)
    {
        if (double.IsInfinity(thisValue.GetNumber()) || double.IsNaN(thisValue.GetNumber()))
        {
            return ToStringRadix(thisValue, new BoundValue[0]);
        }

        // A missing argument is a range error, while an explicit undefined argument falls back to
        // plain conversion.
        if (arguments.Length == 0)
        {
            throw new ScriptException(GetSource().GetRangeErrors().Create(StringTable5.Lookup(-844375108)));
        }

        if (arguments[0] == UndefinedValue.Instance)
        {
            return ToStringRadix(thisValue, new BoundValue[0]);
        }

        int precision = 0;
        if (arguments.Length > 0)
        {
            precision = Convert.ToInt32(arguments[0].GetNumber());
        }

        // A precision outside 1 to 21 raises a range error, like the other
        // checks.
        if (precision < 1 || precision > 21)
        {
            throw new ScriptException(GetSource().GetRangeErrors().Create(StringTable5.Lookup(-844372908)));
        }

        string text = Math.Abs(thisValue.GetNumber()).ToString(StringTable5.Lookup(-844372869), CultureInfo.InvariantCulture);
        // The integer part's length is the position of the first '.' or 'e', or the whole text if
        // neither occurs. The sign is left out.
        int integerDigits = text.IndexOfAny(new char[2]
        {
            '.',
            'e'
        });
        integerDigits = ((integerDigits == -1) ? text.Length : integerDigits);
        // Digits already used by the integer part are subtracted from the precision, keeping at
        // least 1. If the text is "123.456" and the precision is 5, integerDigits is 3 and 2
        // remains.
        precision -= integerDigits;
        precision = ((precision < 1) ? 1 : precision);
        // The reduced count is appended to another looked-up format prefix, and the signed value
        // is formatted with it.
        return GetSource().GetLiterals().CreateLiteral(thisValue.GetNumber().ToString(StringTable5.Lookup(-844883834) + precision, CultureInfo.InvariantCulture));
    }
}
