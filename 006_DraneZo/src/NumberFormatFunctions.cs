/*
 * Supplies native methods for a script number prototype, along with the text formatting they rely
 * on. RegisterFunctions fills a function table with the constructor and six NativeFunction
 * wrappers bound to this instance's handlers, then passes it to DefineFunctions. ToFixedFunction
 * and NumberToText turn doubles into text; NumberToText picks a plain, fractional or exponential
 * layout from the digit string and point position produced by DoubleFormatter. IntegerToRadix,
 * FractionToRadix and FormatExponential build digit strings in pooled StringBuilders.
 */
using System;
using System.Globalization;
using System.Text;

internal sealed partial class NumberFormatFunctions : NumericHelpers
{
    /// <summary>
    /// Location passed to every type and range error these handlers report.
    /// </summary>
    private readonly CellReference errorSource;
    /// <summary>
    /// Constructor object stored in the table under its string-table key.
    /// </summary>
    private readonly NumberFunctionRegistry constructorFunction;

    internal NumberFormatFunctions(EvaluationContext2 context, CellReference errorSource, NumberFunctionRegistry constructorFunction, ObjectPrototype prototype)
        : base(context, NumberValue.TypeTag)
    {
        Prototype = prototype;
        this.errorSource = errorSource;
        this.constructorFunction = constructorFunction;
    }

    protected override void RegisterFunctions()
    {
        // Seven entries: the constructor plus six native functions, each keyed and named by a
        // string-table entry and wrapped with the same three flags.
        var A = new FunctionTable(8, false);

        A[(SymbolKey)StringTable2.GetString2(2121420413)] = new ValueWrapper2((ScriptValue)constructorFunction, true, false, true);
        A[(SymbolKey)StringTable2.GetString2(2121422270)] = new ValueWrapper2((ScriptValue)new NativeFunction(GetContext(), StringTable2.GetString2(2121422270), new Func<ScriptValue, ScriptValue[], ScriptValue>(ToStringFunction), 1, ValueKind2.Function), true, false, true);
        A[(SymbolKey)StringTable2.GetString2(2121422253)] = new ValueWrapper2((ScriptValue)new NativeFunction(GetContext(), StringTable2.GetString2(2121422253), new Func<ScriptValue, ScriptValue[], ScriptValue>(ToLocaleStringFunction), 0, ValueKind2.Function), true, false, true);
        A[(SymbolKey)StringTable2.GetString2(2121422802)] = new ValueWrapper2((ScriptValue)new NativeFunction(GetContext(), StringTable2.GetString2(2121422802), new Func<ScriptValue, ScriptValue[], ScriptValue>(ValueOfFunction), 0, ValueKind2.Function), true, false, true);
        A[(SymbolKey)StringTable2.GetString2(2121406958)] = new ValueWrapper2((ScriptValue)new NativeFunction(GetContext(), StringTable2.GetString2(2121406958), new Func<ScriptValue, ScriptValue[], ScriptValue>(ToFixedFunction), 1, ValueKind2.Function), true, false, true);
        A[(SymbolKey)StringTable2.GetString2(2121406940)] = new ValueWrapper2((ScriptValue)new NativeFunction(GetContext(), StringTable2.GetString2(2121406940), new Func<ScriptValue, ScriptValue[], ScriptValue>(ToExponentialFunction), 1, ValueKind2.Function), true, false, true);
        A[(SymbolKey)StringTable2.GetString2(2121406512)] = new ValueWrapper2((ScriptValue)new NativeFunction(GetContext(), StringTable2.GetString2(2121406512), new Func<ScriptValue, ScriptValue[], ScriptValue>(ToPrecisionFunction), 1, ValueKind2.Function), true, false, true);

        var A_B = A;
        DefineFunctions(A_B);
    }

    private ScriptValue ValueOfFunction(ScriptValue thisValue, ScriptValue[] arguments)
    {
        // A wrapper object yields its primitive value and a bare number is returned as is;
        // anything else reports a type error, after which null is returned.
        var helpers = thisValue as NumericHelpers;
        if (helpers != null)
        {
            return helpers.GetPrimitiveValue();
        }
        if (thisValue is NumberValue)
        {
            return thisValue;
        }
        ErrorReporter.ReportTypeError(errorSource, null);
        return null;
    }

    private ScriptValue ToFixedFunction(ScriptValue thisValue, ScriptValue[] arguments)
    {
        // A missing digits argument defaults to 0; values outside 0..100, and 100 itself, report
        // range errors.
        int digits = (int)ValueConverter.ToInteger(ValueArrayExtensions.GetOrDefault(arguments, 0, (ScriptValue)0));
        if (digits < 0 || digits > 100)
        {
            ErrorReporter.ReportRangeError(errorSource, StringTable2.GetString2(2121121651));
        }
        if (digits == 100)
        {
            ErrorReporter.ReportRangeError(errorSource, StringTable2.GetString2(2121121611));
        }

        double value = ValueConverter.ToNumber(thisValue);
        // NaN gives a fixed string, and magnitudes of at least 1e21 fall back to the shortest-form
        // text.
        if (double.IsNaN(value))
        {
            return (ScriptValue)StringTable2.GetString2(2121420603);
        }
        if (Math.Abs(value) >= 1e+21)
        {
            return (ScriptValue)FormatNumber(value);
        }
        // A value that is whole to within this tiny threshold is formatted through a long, and any
        // other value as a double. Both use the invariant culture and a format string made of a
        // string-table prefix plus the digit count.
        if (Math.Abs(value - (long)value) < 4.94e-322)
        {
            return (ScriptValue)((long)value).ToString(StringTable2.GetString2(2122171814) + digits.ToString(), CultureInfo.InvariantCulture);
        }
        return (ScriptValue)value.ToString(StringTable2.GetString2(2122171814) + digits.ToString(), CultureInfo.InvariantCulture);
    }

    private string FormatExponential(CharBuffer digits, int exponent, bool negative, int precision)
    {
        // The exponent's sign is recorded and its magnitude is used, so the text always shows an
        // explicit sign.
        bool negativeExponent = false;
        if (exponent < 0)
        {
            negativeExponent = true;
            exponent = -exponent;
        }

        using (StringBuilderPool.PooledBuilder builder = StringBuilderPool.Acquire())
        {
            if (negative)
            {
                builder.Builder.Append('-');
            }
            builder.Builder.Append(digits.buffer[0]);
            // Precision 1 shows a lone digit. Otherwise the remaining digits follow the point,
            // padded with zeros up to precision; for example, digits 12 with precision 4 and
            // exponent 3 give 1.200e+3. Precision must not be below the digit count.
            if (precision != 1)
            {
                builder.Builder.Append('.');
                builder.Builder.Append(digits.buffer, 1, digits.length - 1);
                int length = digits.length;
                builder.Builder.Append('0', precision - length);
            }
            builder.Builder.Append('e');
            builder.Builder.Append(negativeExponent ? '-' : '+');
            builder.Builder.Append(exponent);
            return builder.ToString();
        }
    }

    public string IntegerToRadix(long value, int radix)
    {
        // Zero returns a fixed string. For other values, each remainder indexes the string-table
        // digit alphabet and its character is prepended; for example, 6 in radix 2 yields indices
        // 1, 1, 0.
        if (value == 0L)
        {
            return StringTable2.GetString2(2122307855);
        }

        using (StringBuilderPool.PooledBuilder builder = StringBuilderPool.Acquire())
        {
            while (value > 0L)
            {
                int digit = (int)(value % radix);
                value = value / radix;
                builder.Builder.Insert(0, StringTable2.GetString2(2121108672)[digit]);
            }
            return builder.ToString();
        }
    }

    public string FractionToRadix(double value, int radix)
    {
        if (value == 0d)
        {
            return StringTable2.GetString2(2122307855);
        }

        using (StringBuilderPool.PooledBuilder builder = StringBuilderPool.Acquire())
        {
            // Each step multiplies by the radix, takes the integer part as the next digit and
            // keeps the remainder. It stops at zero or after 50 digits; for example, 0.75 in radix
            // 2 yields indices 1 then 1.
            while (value > 0d && builder.GetLength() < 50)
            {
                double scaled = value * radix;
                int digit = (int)(value * radix);
                value = scaled - digit;
                builder.Builder.Append(StringTable2.GetString2(2121108672)[digit]);
            }
            return builder.ToString();
        }
    }

    private string FormatNumber(double value)
    {
        using (StringBuilderPool.PooledBuilder builder = StringBuilderPool.Acquire())
        {
            return NumberToText(value, new CharBuffer(), builder.Builder);
        }
    }

    internal static string NumberToText(double value, CharBuffer digits, StringBuilder builder)
    {
        if (double.IsNaN(value))
        {
            return StringTable2.GetString2(2121420603);
        }
        // Special values map to fixed strings before DoubleFormatter runs.
        if (value == 0d)
        {
            return StringTable2.GetString2(2122307855);
        }
        if (double.IsPositiveInfinity(value))
        {
            return StringTable2.GetString2(2121682759);
        }
        if (double.IsNegativeInfinity(value))
        {
            return StringTable2.GetString2(2121406498);
        }

        bool negative;
        int exponent;
        DoubleFormatter.FormatDouble(digits, value, DigitMode.Shortest, 0, out negative, out exponent);
        if (negative)
        {
            builder.Append('-');
        }

        // exponent marks where the decimal point falls in the digits. Digits that all fit before
        // it get trailing zeros (digits 12 with exponent 4 give 1200), and a point inside them
        // splits them (12345 with exponent 3 gives 123.45).
        if (digits.length <= exponent && exponent <= 21)
        {
            builder.Append(digits.buffer, 0, digits.length);
            builder.Append('0', exponent - digits.length);
        }
        else if (0 < exponent && exponent <= 21)
        {
            builder.Append(digits.buffer, 0, exponent);
            builder.Append('.');
            builder.Append(digits.buffer, exponent, digits.length - exponent);
        }
        else if (exponent <= 0 && exponent > -6)
        {
            // For small fractions the text is a string-table prefix, then -exponent zeros, then
            // the digits; digits 1 with exponent -2 put two zeros before the 1.
            builder.Append(StringTable2.GetString2(2121121736));
            builder.Append('0', -exponent);
            builder.Append(digits.buffer, 0, digits.length);
        }
        else
        {
            // Otherwise the scientific form is used, and the printed exponent is one less than the
            // point position: digits 1 with exponent 26 give 1e+25, and with exponent -6 give
            // 1e-7.
            builder.Append(digits.buffer[0]);
            if (digits.length != 1)
            {
                builder.Append('.');
                builder.Append(digits.buffer, 1, digits.length - 1);
            }
            builder.Append('e');
            builder.Append(exponent >= 0 ? '+' : '-');
            int shown = exponent - 1;
            if (shown < 0)
            {
                shown = -shown;
            }
            builder.Append(shown);
        }
        return builder.ToString();
    }
}
