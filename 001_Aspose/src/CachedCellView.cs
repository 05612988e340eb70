/// <summary>
/// Wraps a Cursor2 so every element it hands out has first passed through an ArgumentEvaluator.
/// cachedZero holds one evaluated value shared by all elements the wrapped cursor reports through
/// ContainsElement. cachedCurrent holds the evaluated current element until the cursor moves.
/// Derived views share the context and get an evaluator from CloneFor, and some of them copy the
/// caches.
/// </summary>
internal sealed class CachedCellView : ForwardingWrapper2
{
    private readonly EvalContext3 context;
    private readonly ArgumentEvaluator evaluator;
    /// <summary>
    /// Each time this is set it gets index 0, and ContainsElement matches it by reference, so an
    /// outer wrapper can recognise the shared value.
    /// </summary>
    private FormulaValue2 cachedZero;
    private FormulaValue2 cachedCurrent;

    public CachedCellView(ValueKind6 layoutKind, ValueKind4 order, Cursor2 source, ArgumentEvaluator evaluator, EvalContext3 context) : base(source, layoutKind, order)
    {
        this.context = context;
        this.evaluator = evaluator;
    }

    /// <summary>
    /// Every derived view is built here: the context is shared, the evaluator comes from CloneFor
    /// on the parent's evaluator, and both caches start empty unless the caller copies them.
    /// </summary>
    private CachedCellView(CachedCellView parent, Cursor2 source) : base(source)
    {
        context = parent.context;
        evaluator = (ArgumentEvaluator)(object)((FormulaCopy)parent.evaluator).CloneFor(context);
    }

    internal ArgumentEvaluator GetFactory()
    {
        return evaluator;
    }

    protected override Cursor2 WrapResult(Cursor2 result, bool flag)
    {
        return new CachedCellView(this, result);
    }

    /// <summary>
    /// Transpose and Diagonal copy both caches. AsRowMajor and AsColumnMajor copy only cachedZero,
    /// so the new view evaluates its current element again.
    /// </summary>
    public override Cursor2 Transpose()
    {
        return new CachedCellView(this, wrapped.Diagonal(context)) { cachedZero = cachedZero, cachedCurrent = cachedCurrent };
    }

    public override Cursor2 Diagonal(EvalContext3 evalContext)
    {
        return new CachedCellView(this, wrapped.Diagonal(evalContext)) { cachedZero = cachedZero, cachedCurrent = cachedCurrent };
    }

    public override Cursor2 AsRowMajor()
    {
        return new CachedCellView(this, wrapped.AsRowMajor()) { cachedZero = cachedZero };
    }

    public override Cursor2 AsColumnMajor()
    {
        return new CachedCellView(this, wrapped.AsColumnMajor()) { cachedZero = cachedZero };
    }

    /// <summary>
    /// An element the wrapped cursor reports as its shared value is evaluated once with flag false
    /// and then served from cachedZero. Every other element is evaluated on each call.
    /// </summary>
    public override FormulaValue2 GetElement(int row, int column)
    {
        FormulaValue2 value = wrapped.GetElement(row, column);
        if (wrapped.ContainsElement(value))
        {
            if (cachedZero == null)
            {
                cachedZero = evaluator.Evaluate(value, false);
                cachedZero.SetIndex(0);
            }
            return cachedZero;
        }
        return evaluator.Evaluate(value);
    }

    public override FormulaValue2 ElementAt(int index)
    {
        FormulaValue2 value = wrapped.ElementAt(index);
        if (wrapped.ContainsElement(value))
        {
            if (cachedZero == null)
            {
                cachedZero = evaluator.Evaluate(value, false);
                cachedZero.SetIndex(0);
            }
            return cachedZero;
        }
        return evaluator.Evaluate(value);
    }

    /// <summary>
    /// Checking or moving to another position clears cachedCurrent, so CurrentElement evaluates
    /// afresh afterwards.
    /// </summary>
    public override bool HasElement(int row, int column)
    {
        cachedCurrent = null;
        return wrapped.HasElement(row, column);
    }

    public override bool HasIndex(int index)
    {
        cachedCurrent = null;
        return wrapped.HasIndex(index);
    }

    public override bool MoveNext()
    {
        cachedCurrent = null;
        return wrapped.MoveNext();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override FormulaValue2 CurrentElement()
    {
        if (cachedCurrent != null)
        {
            return cachedCurrent;
        }
        cachedCurrent = evaluator.Evaluate(wrapped.CurrentElement());
        return cachedCurrent;
    }

    /// <summary>
    /// A column vector is its own only row, so it returns itself. A row vector yields one evaluated
    /// element wrapped in an ArrayReference. Anything else wraps the wrapped cursor's row in a new
    /// view.
    /// </summary>
    public override Cursor2 Row(int row)
    {
        if (wrapped.IsColumnVector())
        {
            return this;
        }
        if (wrapped.IsRowVector())
        {
            return new ArrayReference(GetElement(row, 0), Layout(), Order(), IsContiguous());
        }
        return new CachedCellView(this, wrapped.Row(row));
    }

    /// <summary>
    /// Returns this only when the full width is asked for from offset 0 and the layout already
    /// matches. Otherwise the requested layout is set on the new view.
    /// </summary>
    public override Cursor2 RowRangeWith(int start, int offset, int count, ValueKind6 layoutKind, ValueKind4 order)
    {
        if (wrapped.IsColumnVector() && offset == 0 && count == wrapped.Columns() && HasLayout(layoutKind, order))
        {
            return this;
        }
        if (wrapped.IsRowVector())
        {
            return new ArrayReference(GetElement(start, 0), layoutKind, order, IsContiguous());
        }
        CachedCellView view = new CachedCellView(this, wrapped.RowRange(start, offset, count));
        view.SetLayout(layoutKind, order);
        return view;
    }

    public override Cursor2 Column(int column)
    {
        if (wrapped.IsRowVector())
        {
            return this;
        }
        if (wrapped.IsColumnVector())
        {
            return new ArrayReference(GetElement(0, column), Layout(), Order(), IsContiguous());
        }
        return new CachedCellView(this, wrapped.Column(column));
    }

    public override Cursor2 ColumnRangeWith(int start, int offset, int count, ValueKind6 layoutKind, ValueKind4 order)
    {
        if (wrapped.IsRowVector() && offset == 0 && count == wrapped.Rows() && HasLayout(layoutKind, order))
        {
            return this;
        }
        if (wrapped.IsColumnVector())
        {
            return new ArrayReference(GetElement(0, start), layoutKind, order, IsContiguous());
        }
        CachedCellView view = new CachedCellView(this, wrapped.ColumnRange(start, offset, count));
        view.SetLayout(layoutKind, order);
        return view;
    }

    /// <summary>
    /// Scalars and cursors with LastRow below 0 return themselves. Otherwise a vector gets a
    /// CellRangeCursor3 and a 2-D range gets a CellCursor3, each given the current cachedZero. The
    /// result is an ArrayFormulaNode over the Diagonal view.
    /// </summary>
    public override Cursor2 Slice(EvalContext3 evalContext)
    {
        if (wrapped.IsScalar() || wrapped.LastRow() < 0)
        {
            return this;
        }
        ICellRange range;
        if (wrapped.IsColumnVector() || wrapped.IsRowVector())
        {
            range = new CellRangeCursor3(this, cachedZero);
        }
        else
        {
            range = new CellCursor3(this, cachedZero);
        }
        return new ArrayFormulaNode(Diagonal(evalContext), range, evalContext);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override FormulaValue2 ZeroElement()
    {
        if (cachedZero == null)
        {
            cachedZero = evaluator.Evaluate(wrapped.ZeroElement(), false);
            cachedZero.SetIndex(0);
        }
        return cachedZero;
    }

    /// <summary>
    /// Unlike ZeroElement, this evaluates with flag true and returns null when the wrapped cursor
    /// has no such element. It reuses cachedZero whenever that is already set, whichever method
    /// filled it.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public override FormulaValue2 OneElement()
    {
        if (cachedZero != null)
        {
            return cachedZero;
        }
        FormulaValue2 value = wrapped.OneElement();
        if (value == null)
        {
            return null;
        }
        cachedZero = evaluator.Evaluate(value, true);
        if (cachedZero != null)
        {
            cachedZero.SetIndex(0);
        }
        return cachedZero;
    }

    public override bool ContainsElement(FormulaValue2 value)
    {
        return ReferenceEquals(value, cachedZero);
    }

    /// <summary>
    /// Reports invalid until the evaluator is ready, then defers to the wrapped cursor.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsValid()
    {
        if (!((FormulaCopy)evaluator).IsReady())
        {
            return false;
        }
        return wrapped.IsValid();
    }

    /// <summary>
    /// The flag goes both to the evaluator as its ready state and to the wrapped cursor.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public override void SetSorted(bool sorted)
    {
        ((FormulaCopy)evaluator).SetReady(sorted);
        wrapped.SetSorted(sorted);
    }

    /// <summary>
    /// The base is prepared with the given context, but the evaluator with the context stored at
    /// construction.
    /// </summary>
    public override void Prepare(EvalContext3 evalContext)
    {
        base.Prepare(evalContext);
        ((FormulaCopy)evaluator).Prepare(context);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsEmpty()
    {
        return true;
    }
}
