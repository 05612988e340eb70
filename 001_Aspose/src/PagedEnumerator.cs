/// <summary>
/// Abstract base for formula evaluators that step through an array of Cursor2 arguments in order,
/// keeping the index in position, the cursor in Current and the latest FormulaValue2 in result.
/// Subclasses implement Evaluate. They call Prepare to start on the cursor at position, the
/// TryEvaluate methods to evaluate that cursor's values, and FindNext to move on through the rest.
/// When a result's nqn check is true, the helpers flag the current cursor and every later one
/// through moa(true), then return true.
/// </summary>
internal abstract class PagedEnumerator
{
    protected readonly EvalContext3 Host;
    protected readonly Cursor2[] cursors;
    protected int position;
    protected bool isDone;
    protected bool IsPending;
    protected bool IsLocked;
    protected bool NeedsEvaluation;
    protected bool isZeroValue;
    protected double primaryValue;
    protected Cursor2 Current;
    protected FormulaValue2 result;
    protected double secondaryValue;

    public abstract FormulaValue2 Evaluate();

    protected PagedEnumerator(Cursor2[] c, EvalContext3 e)
    {
        this.Host = e;
        this.cursors = c;
    }

    /// <summary>
    /// Prepare resets the flags and evaluates the primary value at once only when mol or mon is
    /// positive, or mom or moo lies below mob or moc minus one. Otherwise NeedsEvaluation stays
    /// true for a later TryEvaluatePrimary call. An nqn result sets NeedsEvaluation back to true
    /// and returns without flagging any cursor.
    /// </summary>
    protected virtual void Prepare()
    {
        this.IsLocked = false;
        this.NeedsEvaluation = true;
        this.isZeroValue = true;
        this.primaryValue = 0d;
        this.Current = this.cursors[this.position];
        this.Current.lpd();
        if (this.Current.mol() > 0 || this.Current.mon() > 0 || this.Current.mom() < this.Current.mob() - 1 || this.Current.moo() < this.Current.moc() - 1)
        {
            this.NeedsEvaluation = false;
            this.result = this.Current.pcs().nql(this.Host);
            if (this.result.nqn())
            {
                this.NeedsEvaluation = true;
                return;
            }
            // isZeroValue is cleared only for a nonzero NumberValue that is not aiug; any other
            // result keeps primaryValue at 0.
            if (this.result != NumberValue.aiug && this.result.nqm())
            {
                this.primaryValue = ((NumberValue)this.result).aiuj();
                if (this.primaryValue != 0d)
                {
                    this.isZeroValue = false;
                }
            }
        }
    }

    /// <summary>
    /// The current cursor is passed to bqoc with false and each later cursor with true, all sharing
    /// one bot. If no nqn result stops the loop, position ends equal to cursors.Length and result
    /// becomes aiug.
    /// </summary>
    protected void FindNext()
    {
        bot qb = new bot();
        this.result = ArrayFormulaHelpers.bqoc(this.Current, qb, this.Host, false);
        if (this.result != null && this.result.nqn())
        {
            MarkRemaining();
            return;
        }
        this.position++;
        if (this.position < this.cursors.Length)
        {
            do
            {
                this.Current = this.cursors[this.position];
                this.result = ArrayFormulaHelpers.bqoc(this.Current, qb, this.Host, true);
                if (this.result != null && this.result.nqn())
                {
                    MarkRemaining();
                    return;
                }
                this.position++;
            }
            while (this.position != this.cursors.Length);
        }
        this.result = NumberValue.aiug;
    }

    /// <summary>
    /// This starts at Current, which must be cursors[position], and leaves position equal to
    /// cursors.Length. A cursor that is not an ArgumentBase throws InvalidCastException.
    /// </summary>
    private void MarkRemaining()
    {
        ((ArgumentBase)this.Current).moa(true);
        this.position++;
        if (this.position < this.cursors.Length)
        {
            do
            {
                ((ArgumentBase)this.cursors[this.position]).moa(true);
                this.position++;
            }
            while (this.position != this.cursors.Length);
        }
    }

    protected bool TryEvaluatePrimary()
    {
        this.NeedsEvaluation = false;
        this.result = this.Current.pcs().nql(this.Host);
        if (this.result.nqn())
        {
            MarkRemaining();
            return true;
        }
        if (this.result != NumberValue.aiug && this.result.nqm())
        {
            this.primaryValue = ((NumberValue)this.result).aiuj();
            if (this.primaryValue != 0d)
            {
                this.isZeroValue = false;
            }
        }
        return false;
    }

    /// <summary>
    /// A numeric result other than aiug is stored in secondaryValue; any other result that is not
    /// nqn stores 0.
    /// </summary>
    protected bool TryEvaluateSecondary()
    {
        this.result = this.Current.pcp().nql(this.Host);
        if (this.result.nqn())
        {
            MarkRemaining();
            return true;
        }
        if (this.result != NumberValue.aiug && this.result.nqm())
        {
            this.secondaryValue = ((NumberValue)this.result).aiuj();
            return false;
        }
        this.secondaryValue = 0d;
        return false;
    }

    /// <summary>
    /// This only checks for the nqn stop case; the value itself stays in result and is not copied
    /// into a field.
    /// </summary>
    protected bool TryEvaluateFallback()
    {
        this.result = this.Current.pcp().nql(this.Host);
        if (this.result.nqn())
        {
            MarkRemaining();
            return true;
        }
        return false;
    }
}
