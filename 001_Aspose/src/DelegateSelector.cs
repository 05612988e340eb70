/// <summary>
/// Single-value evaluator bound to one EvalContext3 that keeps a current FormulaValue2, starting at
/// NullTypeMarker.NullRef. Remove evaluates a value in the context and stores the outcome.
/// Contains, Current2, Seek and Peek read or reset that stored value.
/// </summary>
internal sealed class DelegateSelector : ICursorSet, IRowCursor, FormulaCopy
{
    private EvalContext3 context;

    private FormulaValue2 current = NullTypeMarker.NullRef;

    internal DelegateSelector(EvalContext3 context)
    {
        this.context = context;
    }

    /// <summary>
    /// A null target keeps this instance; any other target gets a new instance whose current starts
    /// at NullRef again.
    /// </summary>
    public FormulaCopy WithTarget(EvalContext3 target)
    {
        if (target == null)
        {
            return this;
        }
        return new DelegateSelector(target);
    }

    public ValueKind4 Kind
    {
        get
        {
            return ValueKind4.Function;
        }
    }

    /// <summary>
    /// Always reports true, and the setter discards what it is given.
    /// </summary>
    public bool IsActive
    {
        get
        {
            return true;
        }
        set
        {
        }
    }

    /// <summary>
    /// Copies adrq and adrr into the bound context, and skips the copy when the source is that same
    /// context.
    /// </summary>
    public void CopyFrom(EvalContext3 source)
    {
        if (source != context)
        {
            context.adrq = source.adrq;
            context.adrr = source.adrr;
        }
    }

    public bool Contains(FormulaValue2 value)
    {
        // Matches only the BoolValue.FalseInstance reference, and clears current when it does.
        if (value == BoolValue.FalseInstance)
        {
            current = NullTypeMarker.NullRef;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Stores the evaluated result and returns false when nqm() holds, or stores it and returns
    /// true when nqn() holds. Any other result resets current to NullRef and returns true.
    /// </summary>
    public bool Remove(FormulaValue2 value)
    {
        FormulaValue2 result = value.nql(context);
        if (result.nqm())
        {
            current = result;
            return false;
        }
        if (result.nqn())
        {
            current = result;
            return true;
        }
        current = NullTypeMarker.NullRef;
        return true;
    }

    public FormulaValue2 Current2()
    {
        return current;
    }

    /// <summary>
    /// Ignores direction and returns the stored value, the same as Current2 and Peek.
    /// </summary>
    public FormulaValue2 Seek(bool forward)
    {
        return current;
    }

    public FormulaValue2 Peek
    {
        get
        {
            return current;
        }
    }

    public bool IsEmpty
    {
        get
        {
            return true;
        }
    }
}
