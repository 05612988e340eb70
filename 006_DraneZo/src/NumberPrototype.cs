/// <summary>
/// Formatting methods of a script number prototype, with one instance per method name.
/// RegisterVisitor compares the instance's name with strings from the table and calls the matching
/// formatter, which may raise a script error for bad arguments. The formatter's literal result is
/// then passed to the execution context's Resolve before it is returned. Every result is built
/// through the page context's literal factory, and errors come from its error or range-error
/// factory.
/// </summary>
internal sealed class NumberPrototype : NamedListNode
{
    private IPageContext2 context;
    /// <summary>
    /// ToRadixString looks up digit characters here by digit value, so it needs at least 36
    /// entries, one for each value a radix up to 36 can produce.
    /// </summary>
    private static char[] radixDigits;
    public NumberPrototype(IPageContext2 context, string name, ScriptValue value) :
        base(value)
    {
        this.SetName(name);
        this.context = context;
    }
    
    public BoundValue ToRadixString(
        BoundValue number,
        BoundValue[] args)
    {
        // NaN and both infinities are handled first and return fixed table strings, so the radix
        // argument is never checked for them.
        if(double.IsNaN((double)number.GetValue()))
        {
            return context.GetLiteralFactory().CreateLiteral(
                StringTable5.Lookup(-844951379));
        }
        else if(double.IsNegativeInfinity((double)number.GetValue()))
        {
            return context.GetLiteralFactory().CreateLiteral(
                StringTable5.Lookup(-844375073));
        }
        else if(double.IsPositiveInfinity((double)number.GetValue()))
        {
            return context.GetLiteralFactory()
            .CreateLiteral(StringTable5.Lookup(-844126000));
        }
        // The radix defaults to 10, and an undefined first argument keeps 10. The cast truncates,
        // so 16.9 gives 16, and anything outside 2 to 36 is a range error.
        var value = 10;
        if(args.Length > 0)
        {
            if(args[0] != UndefinedValue.Instance)
            {
                value = (int)args[0].GetNumber();
            }
            if(value < 2 || value > 36)
            {
                throw new ScriptException(context.GetRangeErrorFactory().CreateError("radix must be between 2 and 36"));
            }
        }
        // In base 10 the invariant-culture .NET text is lower-cased, so an exponent written as "E"
        // comes out as "e".
        if(value == 10)
        {
            return context.GetLiteralFactory().CreateLiteral(number.GetNumber()
                .ToString(System.Globalization.CultureInfo.InvariantCulture).ToLower());
        }
        
        else
        {
            // Other radixes convert only the truncated magnitude, so 255.7 in radix 16 gives "ff".
            // BigInteger keeps very large magnitudes from overflowing while the digits are
            // extracted.
            var set = new System.Numerics.BigInteger(System.Math.Truncate(System.Math.Abs(number.GetNumber())));
            int digits;
            // Digits are written right to left from the end of a 1025-character buffer. For
            // example, 10 in radix 2 gives 0, 1, 0, 1, read back as "1010". A zero magnitude
            // breaks out before any digit is written.
            var chars = new char[1025];
            for(digits = 0; digits < chars.Length; digits++)
            {
                if(set == 0)
                {
                    break;
                }
                chars[chars.Length - digits - 1] = radixDigits[(int)(set % value)];
                set /= value;
            }
            // The minus sign is added only at -1 or below, so -0.5, whose integer part is zero,
            // gets no sign.
            if(number.GetNumber() <= -1)
            {
                chars[chars.Length - digits++ - 1] = '-';
            }
            return context.GetLiteralFactory().CreateLiteral(new string(
                chars, chars.Length - digits, digits).ToLower());
        }
    }
    
    public BoundValue ToDecimalString(
        BoundValue number,
        BoundValue[] args)
    {
        // The arguments are ignored, so the result is always the base-10 form.
        return ToRadixString(number, new BoundValue[0]);
    }
    
    public BoundValue ToFixed(
        BoundValue number,
        BoundValue[] args)
    {
        // Convert.ToInt32 rounds to the nearest integer, with ties going to the even one, so 2.5
        // gives 2. Zero fraction digits is the default, and the accepted range is 0 to 20.
        var numDecimals = 0;
        if(args.Length > 0)
        {
            numDecimals = System.Convert.ToInt32(args[0].GetNumber());
        }
        if(numDecimals > 20 || numDecimals < 0)
        {
            throw new ScriptException(context.GetErrorFactory().CreateError(
                StringTable5.Lookup(-844375057)));
        }
        // A value that is the same object as the context's null value is returned through its own
        // ToString instead of being formatted as a number.
        if(number == context.GetNullValue())
        {
            return context.GetLiteralFactory().CreateLiteral(number.ToString());
        }
        // The format is a table string followed by the digit count, for example the count 3
        // appended as "3".
        return context.GetLiteralFactory().CreateLiteral(number.GetNumber()
            .ToString(string.Concat(StringTable5.Lookup(-844883826), numDecimals),
                System.Globalization.CultureInfo.InvariantCulture));
    }
    
    public BoundValue ToExponential(
        BoundValue number,
        BoundValue[] args)
    {
        if(double.IsInfinity(number.GetNumber()) ||
            double.IsNaN(number.GetNumber()))
        {
            // NaN and infinities go to ToRadixString, which returns their fixed table strings.
            return ToRadixString(number, new BoundValue[0]);
        }
        
        // With no argument, 16 fraction digits are used. An explicit count must be from 0 to 20.
        var numDecimals = 16;
        if(args.Length > 0)
        {
            numDecimals = System.Convert.ToInt32(args[0].GetNumber());
        }
        
        if(numDecimals > 20 || numDecimals < 0)
        {
            throw new ScriptException(context.GetErrorFactory().CreateError(
                StringTable5.Lookup(-844375057)));
        }
        // The custom format puts one '0' per requested fraction digit between two table strings,
        // so 3 digits insert "000".
        var formatter = StringTable5.Lookup(-844375121) + new string('0', numDecimals)
            + StringTable5.Lookup(-844375114);
        return context.GetLiteralFactory().CreateLiteral(
            number.GetNumber()
            .ToString(formatter, System.Globalization
                .CultureInfo.InvariantCulture));
    }
    
    public BoundValue ToPrecision(
        BoundValue number,
        BoundValue[] args)
    {
        if(double.IsInfinity(number.GetNumber()) ||
            double.IsNaN(number.GetNumber()))
        {
            return ToRadixString(number, new BoundValue[0]);
        }
        
        // ToPrecision requires an argument, but an undefined one falls back to plain base-10
        // output.
        if(args.Length == 0)
        {
            throw new ScriptException(context.GetErrorFactory().CreateError(
                StringTable5.Lookup(-844375108)));
        }
        
        if(args[0] == UndefinedValue.Instance)
        {
            return ToRadixString(number, new BoundValue[0]);
        }
        
        var numDigits = 0;
        if(args.Length > 0)
        {
            numDigits = System.Convert.ToInt32(args[0].GetNumber());
        }
        
        // Precision must be from 1 to 21, and anything else raises a range error.
        if(numDigits < 1 || numDigits > 21)
        {
            throw new ScriptException(context.GetRangeErrorFactory().CreateError(
                StringTable5.Lookup(-844372908)));
        }
        
        // Integer digits are counted as the characters before the first '.' or 'e' in the
        // magnitude's text. If that text is "123.45" and 5 digits are requested, 3 are integer
        // digits and 2 remain for the fraction.
        var text = System.Math.Abs(number.GetNumber())
            .ToString(StringTable5.Lookup(-844372869), System.Globalization.CultureInfo.InvariantCulture);
        
        var num = text.IndexOfAny(new char[] { '.', 'e' });
        
        var integerDigits = num == -1 ? text.Length : num;
        
        numDigits -= integerDigits;
        // At least one fraction digit is kept, so 12345 with precision 2 still formats with 1.
        numDigits = numDigits < 1 ? 1 : numDigits;
        
        var returnVl = number.GetNumber()
            .ToString(string.Concat(StringTable5.Lookup(-844883834), 
                numDigits),
                System.Globalization.CultureInfo.InvariantCulture);
        return context.GetLiteralFactory().CreateLiteral(returnVl);
    }
    
    public override BoundValue RegisterVisitor(
        IExecutionContext executionContext,
        ConfigContext target,
        BoundValue[] args)
    {
        BoundValue returnVl;
        
        // The instance's name picks the formatter, and the target is formatted as the number. A
        // name outside the five known ones raises a member exception.
        if(this.GetName() == StringTable5.Lookup(-844386471))
        {
            returnVl = ToRadixString(target, args);
        }
        
        else if(this.GetName() == StringTable5.Lookup(-844386454))
        {
            returnVl = ToDecimalString(target, args);
        }
        
        else if(this.GetName() == StringTable5.Lookup(-844375261))
        {
            returnVl = ToFixed(target, args);
        }
        
        else if(this.GetName() == StringTable5.Lookup(-844375243))
        {
            returnVl = ToExponential(target, args);
        }
        
        else if(this.GetName() == StringTable5.Lookup(-844375103))
        {
            returnVl = ToPrecision(target, args);
        }
        
        else
        {
            throw new ScriptMemberException(
                StringTable5.Lookup(-844384525));
        }
        
        // The result goes to the execution context before it is returned.
        executionContext.Resolve(returnVl);
        return returnVl;
    }
    
    public override string ToString()
    {
        // The display text is the instance name inserted into a table format string.
        return string.Format(StringTable5.Lookup(-844388269), this.GetName());
    }
}
