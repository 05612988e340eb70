/*
 * Coerces formula values into results whose concrete form subclasses build through the ResultFrom*
 * and ResultEmpty hooks. One of the two Apply overloads stores a reference mode, which starts as
 * kind 64. Insert and Remove then read that mode, together with the three constructor flags, to
 * decide whether a value is accepted, and they leave the final word to IsPrimaryAllowed or
 * IsSecondaryAllowed. Replace and ReplaceAt read the same state to map null, number, error,
 * boolean and other values to a result, and ReplaceAt also threads a row index into the hooks.
 * Because the mode is stored per instance, Apply has to run before the other calls whenever a mode
 * other than 64 is wanted.
 */
using System;

internal abstract class CellValueCoercer : IContentMutator
{
    protected readonly bool convertBooleans;
    protected readonly bool strictMode;
    protected readonly bool ignoreErrors;
    /// <summary>
    /// Kind 64 is the default mode that every decision method tests against, so the branches for
    /// other modes stay unreachable until Apply stores a different kind.
    /// </summary>
    private ValueKind6 referenceMode = (ValueKind6)64;

    public CellValueCoercer(bool convertBooleans, bool strictMode, bool ignoreErrors)
    {
        this.convertBooleans = convertBooleans;
        this.strictMode = strictMode;
        this.ignoreErrors = ignoreErrors;
    }

    /// <summary>
    /// Starts from the cursor's own kind and changes it to kind 32 in only two cases, both of which
    /// need the context flag alwj: a cursor without moe whose kind is 64, or a cursor with moe
    /// whose kind is 96 and whose loz value is nonzero. Any other combination returns the kind
    /// unchanged. For example, alwj set with moe false and kind 64 gives 32, while alwj clear with
    /// the same cursor keeps 64.
    /// </summary>
    internal static ValueKind6 ResolveReferenceMode(Cursor2 literal, EvalContext3 rprocessor)
    {
        ValueKind6 type = literal.lpg();
        if (!literal.moe())
        {
            if (rprocessor.alwj && type == (ValueKind6)64)
            {
                type = (ValueKind6)32;
            }
            return type;
        }

        if (type == (ValueKind6)96 && rprocessor.alwj && (int)literal.loz() != 0)
        {
            type = (ValueKind6)32;
        }
        return type;
    }

    public void Apply(Cursor2 literal, EvalContext3 rprocessor)
    {
        this.referenceMode = ResolveReferenceMode(literal, rprocessor);
    }

    public void Apply(ValueKind6 type, EvalContext3 rprocessor)
    {
        this.referenceMode = type;
    }

    /// <summary>
    /// Defaults to false. A subclass that returns true makes Insert and Remove accept nqk values in
    /// mode 64 without asking the hooks, and makes Replace turn a null value into false.
    /// </summary>
    protected virtual bool AlwaysAccepts()
    {
        return false;
    }

    /// <summary>
    /// Values that are not nqk are accepted only when they are a NumberValue passing aium, and even
    /// then IsPrimaryAllowed decides; every other such value is refused. For nqk values in a mode
    /// other than 64, strictMode makes IsPrimaryAllowed decide and non-strict accepts outright. In
    /// mode 64, AlwaysAccepts can short-circuit the check to true.
    /// </summary>
    public bool Insert(FormulaValue2 v)
    {
        if (!v.nqk())
        {
            // The && order guards the cast, because the cast to NumberValue only runs after nqm
            // has returned true.
            if (v.nqm() && ((NumberValue)v).aium())
            {
                return IsPrimaryAllowed();
            }
            return false;
        }

        if (referenceMode != (ValueKind6)64)
        {
            return !strictMode || IsPrimaryAllowed();
        }
        if (AlwaysAccepts())
        {
            return true;
        }
        return IsPrimaryAllowed();
    }

    /// <summary>
    /// Follows the same decision tree as Insert, but consults IsSecondaryAllowed wherever Insert
    /// consults IsPrimaryAllowed.
    /// </summary>
    public bool Remove(FormulaValue2 v)
    {
        if (!v.nqk())
        {
            if (v.nqm() && ((NumberValue)v).aium())
            {
                return IsSecondaryAllowed();
            }
            return false;
        }

        if (referenceMode != (ValueKind6)64)
        {
            return !strictMode || IsSecondaryAllowed();
        }
        if (AlwaysAccepts())
        {
            return true;
        }
        return IsSecondaryAllowed();
    }

    public FormulaValue2 Replace(FormulaValue2 v, EvalContext3 rprocessor)
    {
        // The switch tests the value returned by nql for this context, not the value that was
        // passed in.
        v = v.nql(rprocessor);
        switch (v.GetValueKind())
        {
            case ValueKind4.Null:
                // In mode 32 a null value becomes false when not strict and becomes ResultEmpty
                // when strict.
                if (referenceMode == (ValueKind6)32)
                {
                    if (!strictMode)
                    {
                        return BoolValue.FalseInstance;
                    }
                    return ResultEmpty();
                }

                if (AlwaysAccepts())
                {
                    return BoolValue.FalseInstance;
                }
                return ResultEmpty();
            case ValueKind4.Double:
                return ResultFromDouble(((NumberValue)v).aiuj());
            // With ignoreErrors set, an error value is turned into false; otherwise the error
            // value itself is returned.
            case ValueKind4.Error:
                if (ignoreErrors)
                {
                    return BoolValue.FalseInstance;
                }
                return v;
            // Strict mode rejects booleans with agsc. In any mode other than 64 without
            // convertBooleans, the result is false. Otherwise true maps to 1.0 and false maps to
            // ResultEmpty.
            case ValueKind4.Boolean:
                if (strictMode)
                {
                    return ErrorValue.agsc;
                }
                if (!convertBooleans && referenceMode != (ValueKind6)64)
                {
                    return BoolValue.FalseInstance;
                }
                if (((BoolValue)v).IsTrue())
                {
                    return ResultFromDouble(1.0);
                }
                return ResultEmpty();
            default:
                // A non-strict call in any mode other than 64 never converts the value: it yields
                // ResultEmpty when convertBooleans is set and false when it is not.
                if (!strictMode && referenceMode != (ValueKind6)64)
                {
                    if (convertBooleans)
                    {
                        return ResultEmpty();
                    }
                    return BoolValue.FalseInstance;
                }
                // Conversion mode 13 is used when strict and 15 otherwise. A null result from nqj
                // means the value could not be converted and becomes agsc.
                int errorCode = strictMode ? 13 : 15;
                NumberValue number = v.nqj(rprocessor, (ConversionMode)errorCode);
                if (number == null)
                {
                    return ErrorValue.agsc;
                }
                return ResultFromDouble(number.aiuj());
        }
    }

    /// <summary>
    /// Branches like Replace but carries the row: null values and false booleans go to
    /// ResultFromInt(row), while numbers and true go to ResultFromDoubleAndInt. For example, 2.5 at
    /// row 7 gives ResultFromDoubleAndInt(2.5, 7). Unlike Replace, AlwaysAccepts is not consulted
    /// for null values.
    /// </summary>
    public FormulaValue2 ReplaceAt(FormulaValue2 v, EvalContext3 rprocessor, int row)
    {
        v = v.nql(rprocessor);
        switch (v.GetValueKind())
        {
            case ValueKind4.Null:
                if (referenceMode == (ValueKind6)32)
                {
                    if (!strictMode)
                    {
                        return BoolValue.FalseInstance;
                    }
                    return ResultFromInt(row);
                }

                return ResultFromInt(row);
            case ValueKind4.Double:
                return ResultFromDoubleAndInt(((NumberValue)v).aiuj(), row);
            case ValueKind4.Error:
                if (ignoreErrors)
                {
                    return BoolValue.FalseInstance;
                }
                return v;
            case ValueKind4.Boolean:
                if (strictMode)
                {
                    return ErrorValue.agsc;
                }
                if (!convertBooleans && referenceMode != (ValueKind6)64)
                {
                    return BoolValue.FalseInstance;
                }
                if (((BoolValue)v).IsTrue())
                {
                    return ResultFromDoubleAndInt(1.0, row);
                }
                return ResultFromInt(row);
            default:
                if (!strictMode && referenceMode != (ValueKind6)64)
                {
                    if (convertBooleans)
                    {
                        return ResultFromInt(row);
                    }
                    return BoolValue.FalseInstance;
                }
                int errorCode = strictMode ? 13 : 15;
                NumberValue number = v.nqj(rprocessor, (ConversionMode)errorCode);
                if (number == null)
                {
                    return ErrorValue.agsc;
                }
                return ResultFromDouble(number.aiuj());
        }
    }

    /// <summary>
    /// These four hooks decide what a result looks like, and the two Is*Allowed hooks below make
    /// the final call for Insert and Remove; Resize and Take are left entirely to subclasses.
    /// </summary>
    protected abstract FormulaValue2 ResultFromDouble(double d);

    protected abstract FormulaValue2 ResultFromDoubleAndInt(double d, int row);

    protected abstract FormulaValue2 ResultFromInt(int row);

    protected abstract FormulaValue2 ResultEmpty();

    protected abstract bool IsPrimaryAllowed();

    protected abstract bool IsSecondaryAllowed();

    public abstract void Resize(int z, int column);

    public abstract FormulaValue2 Take();
}
