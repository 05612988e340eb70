/// <summary>
/// Accumulates text values into builderResult, appending strNewline after each, and returns the
/// joined text without the final separator through Take. Replace handles one value and ReplaceAt
/// one value repeated num1 times; each returns null after appending, or a non-null value (the input
/// itself, FalseInstance or ErrorValue.agse) instead. bClears and bIgnoreErrors decide whether
/// nqk() and nqn() values end the join. Resize empties the builder, which the constructor's caller
/// supplies.
/// </summary>
internal sealed class StringJoiner : IContentMutator
{
    private readonly bool bClears;
    private readonly bool bIgnoreErrors;
    private readonly string strNewline;
    private readonly System.Text.StringBuilder builderResult;

    internal StringJoiner(bool bClears, string strNewline, bool bIgnoreErrors, System.Text.StringBuilder builderResult)
    {
        this.bClears = bClears;
        this.bIgnoreErrors = bIgnoreErrors;
        this.strNewline = strNewline;
        this.builderResult = builderResult;
    }

    public void Resize(int index, int pos)
    {
        // Both arguments are ignored; only the builder is cleared.
        builderResult.Length = 0;
    }

    public void Apply(Cursor2 cursor, EvalContext3 context)
    { }

    public void Apply(ValueKind6 kind, EvalContext3 context)
    { }

    public FormulaValue2 Take()
    {
        // Each append ends with strNewline, so dropping that length trims just the last separator:
        // with ", " and values "a" and "b" the builder holds "a, b, " (6 characters) and Take
        // returns "a, b". A builder shorter than the separator yields StringValue2.bzhp.
        if (builderResult.Length < strNewline.Length)
        {
            return StringValue2.bzhp;
        }
        return new StringValue2(builderResult.ToString(0, builderResult.Length - strNewline.Length));
    }

    public bool Insert(FormulaValue2 genexpr)
    {
        // True only when bClears is set and nqk() holds for the value; Remove applies the same
        // test.
        return bClears && genexpr.nqk();
    }

    public bool Remove(FormulaValue2 genexpr)
    {
        return bClears && genexpr.nqk();
    }

    public FormulaValue2 Replace(FormulaValue2 genexpr, EvalContext3 context)
    {
        // The value first goes through nql(context); an nqn() result is returned as-is unless
        // bIgnoreErrors is set.
        genexpr = genexpr.nql(context);
        if (!bIgnoreErrors && genexpr.nqn())
        {
            return genexpr;
        }
        if (bClears && genexpr.nqk())
        {
            return BoolValue.FalseInstance;
        }
        StringValue2 kind1 = genexpr.nqk(context);
        if (kind1 != null && !kind1.bzie())
        {
            string text1 = kind1.bzic();
            // The 32767 limit counts the text but not the separator appended after it.
            if ((builderResult.Length + text1.Length) > 32767)
            {
                return ErrorValue.agse;
            }
            builderResult.Append(text1);
            builderResult.Append(strNewline);
            return null;
        }
        // A value yielding no usable StringValue2 adds just a separator, unless bClears is set.
        if (bClears)
        {
            return BoolValue.FalseInstance;
        }
        builderResult.Append(strNewline);
        return null;
    }

    public FormulaValue2 ReplaceAt(FormulaValue2 genexpr, EvalContext3 context, int num1)
    {
        genexpr = genexpr.nql(context);
        if (!bIgnoreErrors && genexpr.nqn())
        {
            return genexpr;
        }
        if (bClears && genexpr.nqk())
        {
            return BoolValue.FalseInstance;
        }
        StringValue2 kind1 = genexpr.nqk(context);
        if (kind1 != null)
        {
            string text1 = kind1.bzic();
            // Unlike Replace, any non-null StringValue2 is appended without the bzie() test.
            if (num1 == 1)
            {
                if ((builderResult.Length + text1.Length) > 32767)
                {
                    return ErrorValue.agse;
                }
                builderResult.Append(text1);
                builderResult.Append(strNewline);
            }
            else
            {
                // Counts num1 copies of text and separator minus the last separator: a builder at
                // 10, "ab", "," and num1 3 give 10 + 3 × 3 − 1 = 18, within the limit, so
                // "ab,ab,ab," is appended.
                if ((builderResult.Length + (text1.Length + strNewline.Length) * (num1) - strNewline.Length) > 32767)
                {
                    return ErrorValue.agse;
                }
                for (int textIndex = 0; textIndex < num1; textIndex++)
                {
                    builderResult.Append(text1);
                    builderResult.Append(strNewline);
                }
            }
            return null;
        }
        if (bClears)
        {
            return BoolValue.FalseInstance;
        }
        if (num1 == 1)
        {
            builderResult.Append(strNewline);
        }
        else
        {
            if ((builderResult.Length + strNewline.Length * (num1 - 1)) > 32767)
            {
                return ErrorValue.agse;
            }
            for (int textIndex = 0; textIndex < num1; textIndex++)
            {
                builderResult.Append(strNewline);
            }
        }
        return null;
    }
}
