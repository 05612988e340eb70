/*
 * Provides a script function object whose table holds three native entries keyed by string-table
 * names. One builds a string from UTF-16 code units, one builds a string from Unicode code points,
 * and one joins the elements of an array-like value with the call's later arguments. The object
 * also converts one argument to a string. Through IPathCombiner it turns arguments into a
 * BoundExpression tied either to its own EvaluationContext or to one derived from a ServiceHub.
 */
using System;
using System.Collections.Generic;

internal sealed class ExpressionFunctions : FunctionBase, IPathCombiner
{
    public ExpressionFunctions(EvaluationContext2 a, CellReference b, ExpressionFunctionLibrary c, ObjectPrototype d) : base(a, b, MainName, Arity.UserDefined, JsValueKind.Exact)
    {
        doqz = c;
        // context must be assigned before dgxc is built, because dgxc wraps whatever GetContext
        // returns, which would still be null if these two lines were swapped.
        context = new EvaluationContext(a, b, this, d);
        dgxd = new ValueWrapper2(NumberValue.cheu, ValueKind2.MinCount);
        dgxc = new ValueWrapper2(GetContext(), ValueKind2.TwoTransitions3);
    }

    private static readonly StringValue MainName = new StringValue("__main__");

    public EvaluationContext GetContext()
    {
        return context;
    }

    protected override void InitializeFunctions()
    {
        FunctionTable table = new FunctionTable(3, false);
        SymbolKey fromCharCodeKey = (SymbolKey)StringTable2.GetString2(2121407470);
        // Each native function declares a length of 1 and is wrapped twice, first with its own
        // ValueKind2 and then as NonEnumerable.
        table[fromCharCodeKey] = new ValueWrapper2(new ValueWrapper2((ScriptValue)new NativeFunction(
            dorc(),
            StringTable2.GetString2(2121407470),
            FromCharCode,
            1,
            ValueKind2.TwoTransitions3), ValueKind2.NonEnumerable));
        SymbolKey fromCodePointKey = (SymbolKey)StringTable2.GetString2(2121117496);
        table[fromCodePointKey] = new ValueWrapper2(new ValueWrapper2((ScriptValue)new NativeFunction(
            dorc(),
            StringTable2.GetString2(2121117496),
            (_, b) =>
            {
                List<ScriptValue> codePoints = new List<ScriptValue>();
                string result = string.Empty;

                foreach (ScriptValue value in b)
                {
                    double codePointDouble = ValueConverter.crff(value);
                    // A value is rejected when it is negative, above 1114111 (0x10FFFF), infinite,
                    // NaN, or different from its own crfl conversion, and the error is passed to
                    // ErrorReporter.bvpm.
                    if (
                        (codePointDouble < 0)
                        || (codePointDouble > 1114111)
                        || Double.IsInfinity(codePointDouble)
                        || Double.IsNaN(codePointDouble)
                        || codePointDouble != ValueConverter.crfl((ScriptValue)codePointDouble)
                    )
                    {
                        ErrorReporter.bvpm(
                            dgxk,
                            "Invalid input; Expected an integer within [0, 0x10ffff], received: "
                            + codePointDouble);
                    }

                    uint codePoint = (uint)codePointDouble;
                    // Code points up to 0xFFFF become one code unit, and larger ones become a
                    // surrogate pair. For example, 0x1F600 minus 0x10000 is 0xF600: its top bits
                    // 0x3D give 0xD83D and its low ten bits 0x200 give 0xDE00.
                    if (codePoint <= 0xFFFF)
                    {
                        codePoints.Add(NumberValue.chey(codePoint)); // BMP (Basic Multilingual Plane)
                    }
                    else
                    {
                        codePoint -= 0x10000;
                        codePoints.Add(NumberValue.chey((codePoint >> 10) + 0xD800)); // High surrogate
                        codePoints.Add(NumberValue.chey((codePoint & 0x3FF) + 0xDC00)); // Low surrogate
                    }

                    // Once 16383 units have gathered, they are converted and appended to result,
                    // which keeps each array passed to FromCharCode bounded; a surrogate pair can
                    // push the count one past the threshold.
                    if (codePoints.Count >= 16383)
                    {
                        result += FromCharCode(null, codePoints.ToArray())?.ToString();
                        codePoints.Clear();
                    }
                }

                // Converts the remaining units; with no arguments both parts are empty and the
                // result is an empty string.
                return (ScriptValue)(result + FromCharCode(null, codePoints.ToArray())?.ToString());
            },
            1,
            ValueKind2.MinCount), ValueKind2.NonEnumerable));
        SymbolKey rawKey = (SymbolKey)StringTable2.GetString2(2121760144);
        table[rawKey] = new ValueWrapper2(new ValueWrapper2((ScriptValue)new NativeFunction(
            dorc(),
            StringTable2.GetString2(2121760144),
            (_, b) =>
            {
                // The first argument goes through crgh, and its property at IndexOperator.ctvt is
                // read with itself as receiver. That value becomes an ArrayBuffer whose element
                // count is j, and since j is unsigned the check below only catches zero.
                ResultValue2 f = ValueConverter.crgh(dgxk, ValueArrayExtensions.GetOrDefault(b, 0));
                ArrayBuffer i = ArrayBuffer.dcus(ValueConverter.crgh(dgxk, f.GetPropertyWithReceiver(IndexOperator.ctvt, f)));
                uint j = i.__nb50bf8c33e638c8e733197c8();
                if (j <= 0)
                {
                    return StringValue.Empty;
                }
                using (StringBuilderPool.PooledBuilder k = StringBuilderPool.gayh())
                {
                    for (int l = 0; l < j; l++)
                    {
                        // Before each element after the first, the argument at the same index is
                        // inserted when it exists and fails edpf. So elements a, b, c with later
                        // arguments 1 and 2 that fail edpf give a1b2c, and surplus arguments are
                        // ignored.
                        if (l > 0 && l < b.Length && !ValueChecks.edpf(b[l]))
                        {
                            k.gayk.Append(ValueConverter.crgc(b[l]));
                        }
                        k.gayk.Append(ValueConverter.crgc(i.__n446a5c196ec094da9a61ec12((ulong)l)));
                    }
                    return (ScriptValue)k.ToString();
                }
            },
            1,
            ValueKind2.MinCount), ValueKind2.NonEnumerable));
        FunctionTable d = table;
        this.dork(d);
    }

    private static ScriptValue FromCharCode(ScriptValue a, ScriptValue[] b)
    {
        // An empty array gives the empty string; otherwise crfn narrows each value to a ushort,
        // used directly as one UTF-16 code unit, so surrogates are neither paired nor checked
        // here.
        int c = b.Length;
        if (c == 0)
        {
            return StringValue.Empty;
        }
        char[] d = new char[c];
        for (int e = 0; e < d.Length; ++e)
        {
            ushort i = ValueConverter.crfn(b[e]);
            d[e] = (char)i;
        }
        return StringValue.Create(new string(d));
    }

    /// <summary>
    /// Runs the same steps as the table's code-point entry, as an instance method.
    /// </summary>
    private ScriptValue FromCodePoint(ScriptValue a, ScriptValue[] b)
    {
        List<ScriptValue> codePoints = new List<ScriptValue>();
        string result = string.Empty;

        foreach (ScriptValue value in b)
        {
            double codePointDouble = ValueConverter.crff(value);
            if (
                (codePointDouble < 0)
                || (codePointDouble > 1114111)
                || Double.IsInfinity(codePointDouble)
                || Double.IsNaN(codePointDouble)
                || codePointDouble != ValueConverter.crfl((ScriptValue)codePointDouble)
            )
            {
                ErrorReporter.bvpm(dgxk, "Invalid input; Expected an integer within [0, 0x10ffff], received: " + codePointDouble);
            }

            uint codePoint = (uint)codePointDouble;
            if (codePoint <= 0xFFFF)
            {
                codePoints.Add(NumberValue.chey(codePoint)); // BMP (Basic Multilingual Plane)
            }
            else
            {
                codePoint -= 0x10000;
                codePoints.Add(NumberValue.chey((codePoint >> 10) + 0xD800)); // High surrogate
                codePoints.Add(NumberValue.chey((codePoint & 0x3FF) + 0xDC00)); // Low surrogate
            }

            if (codePoints.Count >= 16383)
            {
                result += FromCharCode(null, codePoints.ToArray())?.ToString();
                codePoints.Clear();
            }
        }

        return (ScriptValue)(result + FromCharCode(null, codePoints.ToArray())?.ToString());
    }

    /// <summary>
    /// Runs the same steps as the table's joining entry, as an instance method.
    /// </summary>
    private ScriptValue Raw(ScriptValue a, ScriptValue[] b)
    {
        ResultValue2 f = ValueConverter.crgh(dgxk, ValueArrayExtensions.GetOrDefault(b, 0));
        ArrayBuffer i = ArrayBuffer.dcus(ValueConverter.crgh(dgxk, f.GetPropertyWithReceiver(IndexOperator.ctvt, f)));
        uint j = i.__nb50bf8c33e638c8e733197c8();
        if (j <= 0)
        {
            return StringValue.Empty;
        }
        using (StringBuilderPool.PooledBuilder k = StringBuilderPool.gayh())
        {
            for (int l = 0; l < j; l++)
            {
                if (l > 0 && l < b.Length && !ValueChecks.edpf(b[l]))
                {
                    k.gayk.Append(ValueConverter.crgc(b[l]));
                }
                k.gayk.Append(ValueConverter.crgc(i.__n446a5c196ec094da9a61ec12((ulong)l)));
            }
            return (ScriptValue)k.ToString();
        }
    }

    /// <summary>
    /// Only the first argument is used: none gives an empty string, an Identifier keeps its own
    /// ToString text, and anything else goes through crgc.
    /// </summary>
    public override ScriptValue ConvertToString(ScriptValue a, ScriptValue[] b)
    {
        if (b.Length == 0)
        {
            return StringValue.Empty;
        }

        ScriptValue c = b[0];
        if (c is Identifier d)
        {
            return StringValue.Create(d.ToString());
        }

        string e = ValueConverter.crgc(c);
        return StringValue.Create(e);
    }

    private readonly EvaluationContext context;
    /// <summary>
    /// With no arguments the expression text is empty; otherwise it is crgf of the first argument.
    /// The exception is when edpf holds for b and edpr for the first argument: then that argument's
    /// Identifier text is bound at once to this object's context.
    /// </summary>
    ResultValue2 IPathCombiner.Combine(ScriptValue[] a, ScriptValue b)
    {
        StringValue c;
        if (a.Length == 0)
        {
            c = StringValue.Empty;
        }
        else
        {
            ScriptValue first = ValueArrayExtensions.GetOrDefault(a, 0);
            if (ValueChecks.edpf(b))
            {
                if (ValueChecks.edpr(first))
                {
                    return this.CreateBoundExpression(StringValue.Create(((Identifier)first).ToString()), this.GetContext());
                }
            }
            c = ValueConverter.crgf(a[0]);
        }
        // When edpf holds for b, the object's own context is used; otherwise dgxr derives one from
        // b, given a delegate that reads the context from a ServiceHub's file locator.
        if (ValueChecks.edpf(b))
        {
            return this.CreateBoundExpression(c, this.GetContext());
        }
        return this.CreateBoundExpression(c, dgxr(b, new Func<ServiceHub, ResultValue2>(hub => hub.GetFileLocator().GetContext())));
    }

    public BoundExpression CreateFormula(string a)
    {
        return CreateFormula(StringValue.Create(a));
    }

    public BoundExpression CreateFormula(StringValue a)
    {
        return this.CreateBoundExpression(a, this.GetContext());
    }

    private BoundExpression CreateBoundExpression(StringValue a, ResultValue2 d)
    {
        // doqz on the new expression is set after construction, so both CreateFormula overloads
        // bind to GetContext.
        BoundExpression c = new BoundExpression(dorc(), a);
        c.doqz = d;
        return c;
    }
}
