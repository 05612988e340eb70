/*
 * Implements number-to-string conversions for script numbers: radix, plain, exponential, fixed and
 * precision. Bind chooses the conversion by comparing this object's name against five strings,
 * passes the result to the call info, and returns it. For radices other than 10, digits are
 * produced by hand using a BigInteger built from the truncated absolute value. The other formats
 * rely on .NET format strings with the invariant culture. NaN and infinities are routed to the
 * radix path, which returns special strings for them.
 */
using System;
using System.Globalization;

internal sealed class NumberPrototype2 : PropertySpec
{
    private readonly IRenderContext3 context;
    /// <summary>
    /// Digits for bases up to 36, indexed by digit value.
    /// </summary>
    static char[] radixDigits = { '0','1','2','3','4','5','6','7','8','9',
            'a','b','c','d','e','f','g','h','i','j',
            'k','l','m','n','o','p','q','r','s','t',
            'u','v','w','x','y','z' };


    public NumberPrototype2(IRenderContext3 owner, string name, ScriptValue environment)
        : base(environment)
    {
        SetName(name);
        context = owner;
    }

    public Operand ToRadixString(Operand e, Operand[] arg)
    {
        // Special values are checked before the radix argument, so NaN returns early even when the
        // radix is invalid.
        if (double.IsNaN(e.GetValue()))
            return this.context.GetDomImplementation().WrapString(StringDecoder2.GetString(1580384108));
        if (double.IsNegativeInfinity(e.GetValue()))
            return this.context.GetDomImplementation().WrapString(StringDecoder2.GetString(1580838362));
        if (double.IsPositiveInfinity(e.GetValue()))
            return this.context.GetDomImplementation().WrapString(StringDecoder2.GetString(1581152204));


        int radix = 10;
        if (arg.Length > 0)
        {
            // An empty-value argument keeps the default of 10. Any other argument is truncated to
            // int, so 16.9 becomes 16.
            if (arg[0] != EmptyValue.eldy)
                radix = (int)arg[0].AsDouble();
            if (radix < 2 || radix > 36)
                throw new ErrorInfoException(this.context.GetNextSibling().eaby("radix must be between 2 and 36"));
        };

        // Base 10 uses the runtime's ToString and lowercases it, so an exponent such as "1E+21"
        // becomes "1e+21".
        if (radix == 10)
        {
            double doubleValue = e.AsDouble();
            return this.context.GetDomImplementation().WrapString(doubleValue.ToString(CultureInfo.InvariantCulture).ToLower());
        };
        // The fraction is dropped and the sign removed, so -255.7 becomes 255.
        System.Numerics.BigInteger number = new System.Numerics.BigInteger(System.Math.Truncate(System.Math.Abs(e.AsDouble())));
        int index = 0;
        // Digits are written backward from the end of a 1025-slot buffer. The loop stops when the
        // number reaches zero or the buffer is full.
        char[] buffer = new char[1025];
        index = 0;
        for (int i = 0; i < buffer.Length; i++)
        {
            if (number == 0)
                break;
            // Trace for 255 in radix 16: 255 % 16 = 15 gives 'f' and 255 / 16 = 15. Then 15 % 16 =
            // 15 gives 'f' and 15 / 16 = 0, so the result is "ff".
            buffer[buffer.Length - index - 1] = radixDigits[(int)(number % radix)];
            number /= radix;
            index++;
        };
        // A truncated value of zero produces no digits, so a single '0' is written.
        if (index == 0)
        {
            buffer[buffer.Length - 1] = '0';
            index = 1;
        };
        // To designate negative numbers.
        if (e.AsDouble() <= -1)
        {
            buffer[buffer.Length - index - 1] = '-';
            index++;
        };


        // The string is cut from the filled tail of the buffer.
        return this.context.GetDomImplementation().WrapString(new string(buffer, buffer.Length - index, index).ToLower());
    }

    public Operand ToPlainString(Operand e, Operand[] arg)
    {
        // Ignores its arguments and always takes the radix-10 path.
        return ToRadixString(e, new Operand[0]);
    }

    public Operand ToExponentialString(Operand e, Operand[] arg)
    {
        // Digits default to 0 and must fall in 0..20. Convert.ToInt32 rounds half to even, so 2.5
        // becomes 2.
        int digits = 0;
        if (arg.Length > 0)
            digits = Convert.ToInt32(arg[0].AsDouble());
        if (digits > 20 || digits < 0)
            throw new ErrorInfoException(this.context.GetNextSibling().eaby(StringDecoder2.GetString(1580838378)));
        // An operand equal to the context's range value is returned through its own ToString
        // instead of being formatted.
        if (e == this.context.GetRange())
            return this.context.GetDomImplementation().WrapString(e.ToString());
        // The digit count is appended to a prefix to form the .NET format string.
        return this.context.GetDomImplementation().WrapString(e.AsDouble().ToString(StringDecoder2.GetString(1580565539) + digits.ToString(), CultureInfo.InvariantCulture));
    }

    public Operand ToFixedString(Operand e, Operand[] arg)
    {
        if (double.IsInfinity(e.AsDouble()) || double.IsNaN(e.AsDouble()))
            return ToRadixString(e, new Operand[0]);
        // Defaults to 16 digits when no argument is given, unlike the exponential default of 0.
        int digits = 16;
        if (arg.Length > 0)
            digits = Convert.ToInt32(arg[0].AsDouble());
        if (digits > 20 || digits < 0)
            throw new ErrorInfoException(this.context.GetNextSibling().eaby(StringDecoder2.GetString(1580838378)));
        // The format puts one '0' per digit between two pieces, so 3 digits inserts "000".
        string format = StringDecoder2.GetString(1580838314) + new string('0', digits) + StringDecoder2.GetString(1580838333);
        return this.context.GetDomImplementation().WrapString(e.AsDouble().ToString(format, CultureInfo.InvariantCulture));
    }

    public Operand ToPrecisionString(Operand e, Operand[] arg)
    {
        if (double.IsInfinity(e.AsDouble()) || double.IsNaN(e.AsDouble()))
            return ToRadixString(e, new Operand[0]);
        // Unlike the other conversions, precision requires an argument. An empty-value argument
        // falls back to plain output.
        if (arg.Length == 0)
            throw new ErrorInfoException(this.context.GetNextSibling().eaby(StringDecoder2.GetString(1580838327)));
        if (arg[0] == EmptyValue.eldy)
        {
            return ToRadixString(e, new Operand[0]);
        };
        int digits = 0;
        if (arg.Length > 0)
            digits = Convert.ToInt32(arg[0].AsDouble());
        // Precision must fall in 1..21.
        if (digits < 1 || digits > 21)
            throw new ErrorInfoException(this.context.GetParentNode().eaby(StringDecoder2.GetString(1580837983)));
        double val = e.AsDouble();
        // The absolute value is formatted, and the first '.' or 'e' marks where the integer part
        // ends. If neither appears, the whole length counts.
        string buffer = System.Math.Abs(val).ToString(StringDecoder2.GetString(1580838006), CultureInfo.InvariantCulture);
        int decimalPointIndex = buffer.IndexOfAny(new char[] { '.', 'e' });
        decimalPointIndex = decimalPointIndex == -1 ? buffer.Length : decimalPointIndex;
        // The integer-part characters are subtracted, with a floor of 1. If the text is "123.456",
        // '.' sits at 3, so precision 5 leaves 2.
        digits -= decimalPointIndex;
        if (digits < 1)
            digits = 1;
        // The original signed value is formatted with the computed digit count appended to a
        // format prefix.
        return this.context.GetDomImplementation().WrapString(e.AsDouble().ToString(StringDecoder2.GetString(1580565547) + digits.ToString(), CultureInfo.InvariantCulture));
    }

    public override Operand Bind(CallInfo environment, VariableScope baseValue, Operand[] arguments)
    {
        Operand retval;
        // The name is re-compared on every call in a fixed order. An unrecognised name throws
        // ScriptException.
        if (GetName() == StringDecoder2.GetString(1580888417))
            retval = ToRadixString(baseValue, arguments);
        else if (GetName() == StringDecoder2.GetString(1580888438))
            retval = ToPlainString(baseValue, arguments);
        else if (GetName() == StringDecoder2.GetString(1580838190))
            retval = ToExponentialString(baseValue, arguments);
        else if (GetName() == StringDecoder2.GetString(1580838204))
            retval = ToFixedString(baseValue, arguments);
        else if (GetName() == StringDecoder2.GetString(1580838344))
            retval = ToPrecisionString(baseValue, arguments);
        else
            throw new ScriptException(StringDecoder2.GetString(1580891791));
        // The result is handed to the call info before being returned.
        environment.__nd2a6476ea86c7374ef07e1ce(retval);
        return retval;
    }

    public override System.String ToString()
    {
        // Formats the name into a template.
        return string.Format(StringDecoder2.GetString(1580888175), GetName());
    }
}
