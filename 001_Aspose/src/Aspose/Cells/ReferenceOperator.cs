/*
 * Base for binary formula nodes that hold a left and a right operand plus an optional CalcCache
 * used during evaluation. Most members recurse into both operands and combine their answers,
 * returning this when nothing changed or a fresh CloneEmpty copy with the new operands.
 * CompileFormula compiles each side into a Cursor2 and, depending on which sides are scalar-like,
 * returns an ArrayReference, a BroadcastArray, a CachedCellView or an ArrayFormulaHelpers.bqoc
 * result, storing it in the cache when context.alwm is set. The cache is created by ApplyFlags or
 * CompileFormula and cleared through soj, and ResolveCached keeps the resolved value in its sof
 * field.
 */
namespace Aspose.Cells;

using System.Text;

internal abstract class ReferenceOperator : FormulaNodeBase
{
    /// <summary>
    /// Operands are replaced in place by BindToWorkbook and ReplaceOperands, and Clone shares them
    /// rather than copying them.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    protected FormulaValue2 leftOperand;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    protected FormulaValue2 rightOperand;

    /// <summary>
    /// Array evaluation optimizer. 
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    protected CalcCache cache;

    public override bool IsVolatile
    {
        [System.Runtime.CompilerServices.SpecialName]
        get
        {
            return false;
        }
    }

    /// <summary>
    /// CompileFormula reads this to decide whether to create and attach a new cache when none
    /// exists.
    /// </summary>
    public override bool IsBinary
    {
        [System.Runtime.CompilerServices.SpecialName]
        get
        {
            return true;
        }
    }

    /// <summary>
    /// Set the flags
    /// </summary>
    public override void ApplyFlags(int flags)
    {
        // The cache is created lazily on any call, so ApplyFlags(0) only makes sure one exists;
        // bit 1 also passes the flags down to both operands.
        if (cache == null)
        {
            cache = new CalcCache();
        }
        if ((flags & 1) != 0)
        {
            leftOperand.ApplyFlags(flags);
            rightOperand.ApplyFlags(flags);
        }
    }

    public override bool TryInvalidate(EvalContext3 context, int flags)
    {
        // The non-short-circuit | lets both operands see the invalidation, even when the left one
        // already reports a change.
        if (leftOperand.TryInvalidate(context, flags) | rightOperand.TryInvalidate(context, flags))
        {
            if (cache != null)
            {
                cache.soj();
            }
            return true;
        }
        // Bit 1 forces the cache to be cleared even without an operand change, but the method
        // reports true only if a cache existed.
        if ((flags & 1) != 0 && cache != null)
        {
            cache.soj();
            return true;
        }
        return false;
    }

    public override CalcCache GetCache()
    {
        return cache;
    }

    public override void SetCache(CalcCache value)
    {
        cache = value;
    }

    /// <summary>
    /// If the subexpression makes a dependency on some cell's value.
    /// </summary>
    /// <remarks>If the cell values are changed, we'll need to recalculate the subexpression's value.</remarks>
    public virtual bool IsVolatile2()
    {
        return false;
    }

    /// <summary>
    /// Returns a copy of this binary operator.
    /// </summary>
    public abstract ReferenceOperator CloneEmpty();

    /// <summary>
    /// Just for creating the operator from parse tree.
    /// </summary>
    public static ReferenceOperator CreateEmpty()
    {
        return new EmptyOperator();
    }

    /// <summary>
    /// Each factory returns a new instance without operands; the operands are set afterwards
    /// through SetLeft and SetRight.
    /// </summary>
    public static ReferenceOperator CreateBlank()
    {
        return new NullOperator();
    }

    public static ReferenceOperator CreateDivide()
    {
        return new DivideOperator();
    }

    public static ReferenceOperator CreateAdd()
    {
        return new AddOperator();
    }

    public static ReferenceOperator CreateRange()
    {
        return new RangeOperator();
    }

    public static ReferenceOperator CreateUnion()
    {
        return new UnionOperator();
    }

    public static ReferenceOperator CreateSubtract()
    {
        return new SubtractOperator();
    }

    public static ReferenceOperator CreateMultiply()
    {
        return new MultiplyOperator();
    }

    public static ReferenceOperator CreatePower()
    {
        return new PowerOperator();
    }

    /// <summary>
    /// Gets the left operand.
    /// </summary>
    public FormulaValue2 GetLeft()
    {
        return leftOperand;
    }

    public void SetLeft(FormulaValue2 value)
    {
        leftOperand = value;
    }

    public FormulaValue2 GetRight()
    {
        return rightOperand;
    }

    public void SetRight(FormulaValue2 value)
    {
        rightOperand = value;
    }

    public ReferenceOperator Clone()
    {
        // The copy shares both operand objects with this node and gets no cache.
        ReferenceOperator copy = CloneEmpty();
        copy.leftOperand = leftOperand;
        copy.rightOperand = rightOperand;
        return copy;
    }

    public abstract BinaryExpression CreateToken();

    public override ValueKind6 ResultKind
    {
        [System.Runtime.CompilerServices.SpecialName]
        get
        {
            // The result kind is 96 when either operand's kind is 96, and 64 otherwise.
            if (leftOperand.ResultKind != (ValueKind6)96 && rightOperand.ResultKind != (ValueKind6)96)
            {
                return (ValueKind6)64;
            }
            return (ValueKind6)96;
        }
    }

    public override ValueKind6 EvaluateKind(EvalContext3 context)
    {
        // Same rule as ResultKind, but using the operands' kinds as evaluated in the given
        // context.
        if (leftOperand.EvaluateKind(context) != (ValueKind6)96 && rightOperand.EvaluateKind(context) != (ValueKind6)96)
        {
            return (ValueKind6)64;
        }
        return (ValueKind6)96;
    }

    public override void PrepareOperands()
    {
        leftOperand.PrepareOperands();
        rightOperand.PrepareOperands();
    }

    public override FormulaValue2 ReindexCopy(int index)
    {
        // A cache with soi set makes this node return itself for every index.
        if (cache != null && cache.soi)
        {
            return this;
        }
        ReferenceOperator copy = CloneEmpty();
        copy.leftOperand = leftOperand.ReindexCopy(index);
        copy.rightOperand = rightOperand.ReindexCopy(index);
        // Only copies made for a nonzero index take a cache, derived through soo(index); the
        // index-0 copy starts without one.
        if (index != 0 && cache != null)
        {
            copy.cache = cache.soo(index);
        }
        return copy;
    }

    public override bool ContainsReference(EvalContext3 context)
    {
        if (leftOperand.ContainsReference(context))
        {
            return true;
        }
        return rightOperand.ContainsReference(context);
    }

    public override AccessKind CombineResults(EvalContext3 context, int flags)
    {
        AccessKind access = leftOperand.CombineResults(context, flags);
        // A left result of 4 or more is returned as is, without evaluating the right operand;
        // otherwise the two results are OR-ed.
        if ((int)access >= 4)
        {
            return access;
        }
        return access | rightOperand.CombineResults(context, flags);
    }

    public override FormulaValue2 BindToWorkbook(EvalContext3 context, int flags, Workbook workbook)
    {
        // Operands are replaced in place, and this same node is returned.
        leftOperand = leftOperand.BindToWorkbook(context, flags, workbook);
        rightOperand = rightOperand.BindToWorkbook(context, flags, workbook);
        return this;
    }

    public override Token2 BuildEntry(EvalContext2 context)
    {
        // The concrete token comes from the subclass's CreateToken, and the left child token is
        // built before the right one.
        BinaryExpression expression = CreateToken();
        expression.SetLeft(leftOperand.BuildEntry(context));
        expression.SetRight(rightOperand.BuildEntry(context));
        return expression;
    }

    public override void ReleaseCache()
    {
        // soo() is called on the cache, but the reference is kept; ResetCache is what drops it.
        if (cache != null)
        {
            cache.soo();
        }
    }

    public void ResetCache()
    {
        cache = null;
    }

    public override CacheKind EvaluateAll(EvalContext3 context, bool flag)
    {
        // Both operands are always evaluated, and their CacheKind values are AND-ed.
        return leftOperand.EvaluateAll(context, flag) & rightOperand.EvaluateAll(context, flag);
    }

    public override bool TryApply(EvalContext3 context, int row, int column, bool recalc)
    {
        // Operands are always asked with recalc false. Only this node's cache receives the
        // caller's recalc value, and only when an operand changed.
        bool changed = leftOperand.TryApply(context, row, column, false) | rightOperand.TryApply(context, row, column, false);
        if (changed && cache != null)
        {
            cache.son(context, row, column, recalc);
        }
        return changed;
    }

    public override bool AnyMatch(EvalContext3 context, bool flag)
    {
        if (leftOperand.AnyMatch(context, flag))
        {
            return true;
        }
        return rightOperand.AnyMatch(context, flag);
    }

    public override void AppendTo(StringBuilder builder, FormatOptions options)
    {
        // With options, pfo is written before and after the operator symbol. Without options the
        // parts are joined directly, so operands rendered as A1 and B1 around a subtraction give
        // A1-B1.
        if (options != null)
        {
            leftOperand.AppendTo(builder, options);
            options.pfo(builder);
            AppendFormula(builder, options);
            options.pfo(builder);
            rightOperand.AppendTo(builder, options);
        }
        else
        {
            leftOperand.AppendTo(builder, options);
            AppendFormula(builder, options);
            rightOperand.AppendTo(builder, options);
        }
    }

    public override FormulaValue2 ResolveCached(EvalContext3 context)
    {
        // The first call stores ResolveOperand's result in cache.sof, and later calls return it
        // while sof stays set. Without a cache, every call resolves again.
        if (cache != null)
        {
            if (cache.sof == null)
            {
                cache.sof = ResolveOperand(context);
            }
            return cache.sof;
        }
        return ResolveOperand(context);
    }

    protected abstract FormulaValue2 ResolveOperand(EvalContext3 context);

    public override FormulaValue2 TryCollapse(EvalContext3 context)
    {
        // Resolves now only when both operands are static for flags built from kind 64; otherwise
        // the node stays as it is.
        int flags = ArrayFormulaHelpers.bqoc((ValueKind6)64);
        if (leftOperand.IsStaticAt(context, flags) && rightOperand.IsStaticAt(context, flags))
        {
            return ResolveCached(context);
        }
        return this;
    }

    public override Cursor2 CompileFormula(EvalContext3 context, int flags)
    {
        // Preliminary kind: 96 if either operand evaluates to 96, and 64 otherwise.
        ValueKind6 kind = ((leftOperand.EvaluateKind(context) == (ValueKind6)96 || rightOperand.EvaluateKind(context) == (ValueKind6)96) ? ((ValueKind6)96) : ((ValueKind6)64));
        // Shortcut: when no kind is 96, context.alwj is off, flag bit 1 is clear and bqod(flags)
        // gives 64, the whole node is wrapped without compiling its operands.
        if (kind != (ValueKind6)96 && !context.alwj && ResultKind != (ValueKind6)96 && (flags & 1) == 0 && ArrayFormulaHelpers.bqod(flags) == (ValueKind6)64)
        {
            return new ArrayReference(this, (ValueKind6)64, ValueKind4.Operator, false);
        }
        // Makes sure the flags passed on to the operands carry kind 64.
        if (!ArrayFormulaHelpers.bqoc(flags))
        {
            flags = ArrayFormulaHelpers.bqoc(flags, (ValueKind6)64);
        }
        CalcCache cacheEntry = null;
        Cursor2 result;
        // The context's alws value is saved here and restored after the result has been stored in
        // the cache.
        CacheKind savedCacheKind = context.alws;
        if (context.alwm)
        {
            cacheEntry = GetCache();
            if (cacheEntry != null)
            {
                // A cached resolved value is compiled directly in place of this node.
                if (cacheEntry.sof != null)
                {
                    return cacheEntry.sof.CompileFormula(context, flags);
                }
                if (cacheEntry.sog != null)
                {
                    // A cached cursor with a nonzero Kind is sliced for this context, turned with
                    // Diagonal unless it is already reversed, prepared and returned. If Slice
                    // gives null, the node is compiled anew.
                    if ((int)cacheEntry.sog.Kind() != 0)
                    {
                        result = cacheEntry.sog.Slice(context);
                        if (result != null)
                        {
                            if (!((ArgumentBase)result).IsReversed())
                            {
                                result = result.Diagonal(context);
                            }
                            ((ArgumentBase)result).Prepare(context);
                            return result;
                        }
                    }
                    else
                    {
                        // A cached cursor of Kind 0 is ignored, and clearing cacheEntry keeps the
                        // new result out of the cache.
                        cacheEntry = null;
                    }
                }
                else
                {
                    // With no stored cursor yet, alww() is called before compiling so that the
                    // result can be stored at the end.
                    context.alww();
                }
            }
            else if (IsBinary)
            {
                // Caching is on but the node has no cache, so one is created, attached and primed
                // with alww().
                cacheEntry = new CalcCache();
                SetCache(cacheEntry);
                context.alww();
            }
        }
        // Both operands are compiled with the same flags, and the kind is then recomputed from the
        // cursors' layouts.
        Cursor2 leftCursor = ResolveValue(leftOperand, context, flags);
        Cursor2 rightCursor = ResolveValue(rightOperand, context, flags);
        if (leftCursor.Layout() == (ValueKind6)96 || rightCursor.Layout() == (ValueKind6)96)
        {
            kind = (ValueKind6)96;
        }
        else
        {
            kind = (ValueKind6)64;
        }
        // The left side is scalar-like when it is a scalar, or when it has a current element, a
        // LastRow below zero, and the same rows and columns as the right side.
        if (leftCursor.IsScalar() || (leftCursor.HasCurrent() && leftCursor.LastRow() < 0 && leftCursor.Rows() == rightCursor.Rows() && leftCursor.Columns() == rightCursor.Columns()))
        {
            ((ArgumentBase)leftCursor).IsReversed(true);
            // With both sides scalar-like, the operation works on the (0,0) elements only.
            if (rightCursor.IsScalar() || (rightCursor.HasCurrent() && rightCursor.LastRow() < 0))
            {
                ((ArgumentBase)rightCursor).IsReversed(true);
                FormulaValue2 leftValue = leftCursor.GetElement(0, 0);
                // If the left element's nqn() is true, it becomes the result on its own. For
                // example, a 1x1 left and a 3x2 right give a 3-row, 2-column BroadcastArray of it.
                // The right element is checked the same way next.
                if (leftValue.nqn())
                {
                    if (leftCursor.IsScalar() && rightCursor.IsScalar())
                    {
                        return new ArrayReference(leftValue, kind, ValueKind4.Operator, false);
                    }
                    return new BroadcastArray(leftValue, kind, ValueKind4.Operator, global::System.Math.Max(leftCursor.Rows(), rightCursor.Rows()), global::System.Math.Max(leftCursor.Columns(), rightCursor.Columns()));
                }
                FormulaValue2 rightValue = rightCursor.GetElement(0, 0);
                if (rightValue.nqn())
                {
                    if (leftCursor.IsScalar() && rightCursor.IsScalar())
                    {
                        return new ArrayReference(rightValue, kind, ValueKind4.Operator, false);
                    }
                    return new BroadcastArray(rightValue, kind, ValueKind4.Operator, global::System.Math.Max(leftCursor.Rows(), rightCursor.Rows()), global::System.Math.Max(leftCursor.Columns(), rightCursor.Columns()));
                }
                // If the elements are the original operands, this node itself is wrapped, after
                // ApplyFlags(0) makes sure it has a cache; otherwise a copy holding the elements
                // is used.
                if ((object)leftValue == leftOperand && (object)rightValue == rightOperand)
                {
                    ApplyFlags(0);
                    if (leftCursor.IsScalar() && rightCursor.IsScalar())
                    {
                        return new ArrayReference(this, kind, ValueKind4.Operator, false);
                    }
                    return new BroadcastArray(this, kind, ValueKind4.Operator, global::System.Math.Max(leftCursor.Rows(), rightCursor.Rows()), global::System.Math.Max(leftCursor.Columns(), rightCursor.Columns()));
                }
                ReferenceOperator copy = CloneEmpty();
                copy.leftOperand = leftValue;
                copy.rightOperand = rightValue;
                copy.ApplyFlags(0);
                if (leftCursor.IsScalar() && rightCursor.IsScalar())
                {
                    return new ArrayReference(copy, kind, ValueKind4.Operator, false);
                }
                return new BroadcastArray(copy, kind, ValueKind4.Operator, global::System.Math.Max(leftCursor.Rows(), rightCursor.Rows()), global::System.Math.Max(leftCursor.Columns(), rightCursor.Columns()));
            }
            // Only the left side is scalar-like here. Either its single element is broadcast over
            // the combined size, or the right cursor is iterated with the left element held in a
            // CellStyleState.
            if (ArrayFormulaHelpers.bqoc(leftCursor))
            {
                result = new BroadcastArray(leftCursor.GetElement(0, 0), kind, ValueKind4.Operator, global::System.Math.Max(leftCursor.Rows(), rightCursor.Rows()), global::System.Math.Max(leftCursor.Columns(), rightCursor.Columns()));
            }
            else
            {
                result = new CachedCellView(kind, ValueKind4.Operator, rightCursor, new CellStyleState(context, this, context.adrq, context.adrr, leftCursor.GetElement(0, 0)), context);
            }
        }
        else if (rightCursor.IsScalar() || (rightCursor.HasCurrent() && rightCursor.LastRow() < 0 && leftCursor.Rows() == rightCursor.Rows() && leftCursor.Columns() == rightCursor.Columns()))
        {
            ((ArgumentBase)rightCursor).IsReversed(true);
            // Mirror case: the right side is scalar-like and the left is not. The broadcast takes
            // the left side's rows and columns, and the right element is held in a
            // DeferredOperand.
            if (ArrayFormulaHelpers.bqoc(rightCursor))
            {
                result = new BroadcastArray(rightCursor.GetElement(0, 0), kind, ValueKind4.Operator, leftCursor.Rows(), leftCursor.Columns());
            }
            else
            {
                result = new CachedCellView(kind, ValueKind4.Operator, leftCursor, new DeferredOperand(context, this, context.adrq, context.adrr, rightCursor.GetElement(0, 0)), context);
            }
        }
        else
        {
            // Neither side is scalar-like, so both cursors are passed to bqoc together with a
            // BinaryEvaluator for this node.
            result = ArrayFormulaHelpers.bqoc(kind, ValueKind4.Operator, leftCursor, rightCursor, context, new BinaryEvaluator(context, this, context.adrq, context.adrr));
        }
        if (context.alwm && cacheEntry != null)
        {
            // The result is stored only when this call had a usable cache entry, and the saved
            // alws value is then restored.
            result = cacheEntry.son(result, context);
            context.alww(savedCacheKind);
        }
        return result;
    }

    public override bool IsStaticAt(EvalContext3 context, int flags)
    {
        // Short-circuit: the right operand is tested only when the left one passes. IsConstantAt
        // and IsEvaluableAt follow the same pattern with TestText and TestBoolean.
        if (TestNumeric(leftOperand, context, flags))
        {
            return TestNumeric(rightOperand, context, flags);
        }
        return false;
    }

    public override bool IsConstantAt(EvalContext3 context, int flags)
    {
        if (TestText(leftOperand, context, flags))
        {
            return TestText(rightOperand, context, flags);
        }
        return false;
    }

    public override bool IsEvaluableAt(EvalContext3 context, int flags)
    {
        if (TestBoolean(leftOperand, context, flags))
        {
            return TestBoolean(rightOperand, context, flags);
        }
        return false;
    }

    public override long CountRange(EvalContext3 context, int flags)
    {
        // Both operands are resolved to integers first and then combined by dbx.ajor.
        return dbx.ajor(ResolveInteger(leftOperand, context, flags), ResolveInteger(rightOperand, context, flags));
    }

    public override FormulaValue2 ShiftIndexes(int[] bounds, EvalContext3 context, int flags)
    {
        // bounds is both read and written, and each operand's resolution may change bounds[0] and
        // bounds[1], so the input values are saved first.
        int first = bounds[0];
        int second = bounds[1];
        FormulaValue2 newLeft = ResolveValueArray(bounds, leftOperand, context, flags);
        FormulaValue2 newRight;
        // If the left operand is unchanged, its changes to bounds are discarded. When the right
        // operand is also unchanged, the node returns itself without allocating.
        if ((object)newLeft == leftOperand)
        {
            bounds[0] = first;
            bounds[1] = second;
            newRight = ResolveValueArray(bounds, rightOperand, context, flags);
            if ((object)newRight == rightOperand)
            {
                return this;
            }
        }
        else
        {
            // Otherwise the left output bounds are kept aside, the right operand gets the original
            // input, and each final bound is the larger of the two outputs. For example, input
            // [0,0], left output [2,1] and right output [1,3] end as [2,3].
            int leftFirst = bounds[0];
            bounds[0] = first;
            first = leftFirst;
            int leftSecond = bounds[1];
            bounds[1] = second;
            second = leftSecond;
            newRight = ResolveValueArray(bounds, rightOperand, context, flags);
            if (first > bounds[0])
            {
                bounds[0] = first;
            }
            if (second > bounds[1])
            {
                bounds[1] = second;
            }
        }
        ReferenceOperator copy = CloneEmpty();
        copy.leftOperand = newLeft;
        copy.rightOperand = newRight;
        return copy;
    }

    public override FormulaValue2 ShiftIndexesLeft(int[] bounds, EvalContext3 context, int flags)
    {
        int first = bounds[0];
        // Single-bound version of ShiftIndexes: the same rules apply to bounds[0] only, using
        // ResolveNumericArray.
        FormulaValue2 newLeft = ResolveNumericArray(bounds, leftOperand, context, flags);
        FormulaValue2 newRight;
        if ((object)newLeft == leftOperand)
        {
            bounds[0] = first;
            newRight = ResolveNumericArray(bounds, rightOperand, context, flags);
            if ((object)newRight == rightOperand)
            {
                return this;
            }
        }
        else
        {
            int leftFirst = bounds[0];
            bounds[0] = first;
            first = leftFirst;
            newRight = ResolveNumericArray(bounds, rightOperand, context, flags);
            if (first > bounds[0])
            {
                bounds[0] = first;
            }
        }
        ReferenceOperator copy = CloneEmpty();
        copy.leftOperand = newLeft;
        copy.rightOperand = newRight;
        return copy;
    }

    public override FormulaValue2 ShiftIndexesRight(int[] bounds, EvalContext3 context, int flags)
    {
        int first = bounds[0];
        // Single-bound version of ShiftIndexes: the same rules apply to bounds[0] only, using
        // ResolveTextArray.
        FormulaValue2 newLeft = ResolveTextArray(bounds, leftOperand, context, flags);
        FormulaValue2 newRight;
        if ((object)newLeft == leftOperand)
        {
            bounds[0] = first;
            newRight = ResolveTextArray(bounds, rightOperand, context, flags);
            if ((object)newRight == rightOperand)
            {
                return this;
            }
        }
        else
        {
            int leftFirst = bounds[0];
            bounds[0] = first;
            first = leftFirst;
            newRight = ResolveTextArray(bounds, rightOperand, context, flags);
            if (first > bounds[0])
            {
                bounds[0] = first;
            }
        }
        ReferenceOperator copy = CloneEmpty();
        copy.leftOperand = newLeft;
        copy.rightOperand = newRight;
        return copy;
    }

    public override bool IsEquivalentTo(FormulaValue2 other)
    {
        // Two nodes are equivalent only when the other value is an operator node with the same
        // OperatorCode and both operand pairs match in order, so swapped operands do not match.
        if (other.GetValueKind() != ValueKind4.Operator)
        {
            return false;
        }
        if (((FormulaNodeBase)other).OperatorCode != OperatorCode)
        {
            return false;
        }
        ReferenceOperator otherOperator = (ReferenceOperator)other;
        if (leftOperand.IsEquivalentTo(otherOperator.leftOperand))
        {
            return rightOperand.IsEquivalentTo(otherOperator.rightOperand);
        }
        return false;
    }

    public override FormulaValue2 FindOperand(FormulaValue2 value)
    {
        // The search order is this node, then the left subtree, then the right; null is returned
        // when nothing matches.
        if (IsEquivalentTo(value))
        {
            return this;
        }
        FormulaValue2 found = leftOperand.FindOperand(value);
        if (found != null)
        {
            return found;
        }
        return rightOperand.FindOperand(value);
    }

    public override void ReplaceOperands(NodeBase visitor)
    {
        // The right operand is offered to the visitor only if the visitor has not reached its end
        // after the left one.
        if (visitor.Accept(leftOperand))
        {
            leftOperand = visitor.Current();
        }
        if (!visitor.AtEnd() && visitor.Accept(rightOperand))
        {
            rightOperand = visitor.Current();
        }
    }

    /// <summary>
    /// Base class for the binary operators that evaluate single values through <see cref="ComputeValue" />.
    /// </summary>
    private abstract class BinaryOperatorBase : ReferenceOperator
    {
        /// <summary>
        /// Subclasses compute a single result from two numbers, and the IEasingFunctions argument
        /// and the flag are passed through to them.
        /// </summary>
        protected abstract FormulaValue2 ComputeValue(double left, double right, IEasingFunctions functions, bool flag);
    }

    /// <summary>
    /// Base class for the binary operators that evaluate areas through <see cref="ComputeArea" />.
    /// </summary>
    private abstract class AreaOperatorBase : ReferenceOperator
    {
        /// <summary>
        /// Subclasses build a result from two cell ranges; arrayInfo may be null.
        /// </summary>
        protected abstract FormulaValue2 ComputeArea(CellRange first, CellRange second, ArrayCellInfo arrayInfo, EvalContext3 context);
    }

    /// <summary>
    /// Class to represent the Subtraction operator sign "-".
    /// </summary>
    private sealed class SubtractOperator : BinaryOperatorBase
    {
        public override byte OperatorCode
        {
            [System.Runtime.CompilerServices.SpecialName]
            get
            {
                return 4;
            }
        }

        public override ReferenceOperator CloneEmpty()
        {
            return new SubtractOperator();
        }

        public override BinaryExpression CreateToken()
        {
            return BinaryExpression.CreateAnchor();
        }

        public override string ToText
        {
            [System.Runtime.CompilerServices.SpecialName]
            get
            {
                return StringTable.xjd(-301378435);
            }
        }

        public override void AppendFormula(System.Text.StringBuilder builder, FormatOptions options)
        {
            builder.Append('-');
        }

        public override int ArgumentCount
        {
            [System.Runtime.CompilerServices.SpecialName]
            get
            {
                return 4;
            }
        }

        protected override FormulaValue2 ComputeValue(double left, double right, IEasingFunctions functions, bool flag)
        {
            // Subtraction is done by adding the negated right value through SumWithCancellation,
            // with the flag passed through.
            return new NumberValue(DoubleMath.SumWithCancellation(left, -right, flag));
        }
    }

    private sealed class EmptyOperator : ReferenceOperator
    {
    }

    /// <summary>
    /// Class to represent the Exponentiation operator sign "^".
    /// </summary>
    private sealed class PowerOperator : BinaryOperatorBase
    {
        public override byte OperatorCode
        {
            [System.Runtime.CompilerServices.SpecialName]
            get
            {
                return 7;
            }
        }

        public override ReferenceOperator CloneEmpty()
        {
            return new PowerOperator();
        }

        public override BinaryExpression CreateToken()
        {
            return BinaryExpression.CreateConcat();
        }

        public override string ToText
        {
            [System.Runtime.CompilerServices.SpecialName]
            get
            {
                return StringTable.xjd(-301419994);
            }
        }

        public override void AppendFormula(System.Text.StringBuilder builder, FormatOptions options)
        {
            builder.Append('^');
        }

        public override int ArgumentCount
        {
            [System.Runtime.CompilerServices.SpecialName]
            get
            {
                return 2;
            }
        }

        protected override FormulaValue2 ComputeValue(double left, double right, IEasingFunctions functions, bool flag)
        {
            // The result comes from ValueFactory.aytt, with left and right passed in that order.
            return ValueFactory.aytt(left, right);
        }
    }

    private sealed class AddOperator : BinaryOperatorBase
    {
    }

    /// <summary>
    /// Class to represent the Range operator sign ":".
    /// </summary>
    private sealed class RangeOperator : AreaOperatorBase
    {
        public override byte OperatorCode
        {
            [System.Runtime.CompilerServices.SpecialName]
            get
            {
                return 17;
            }
        }

        public override ReferenceOperator CloneEmpty()
        {
            return new RangeOperator();
        }

        public override BinaryExpression CreateToken()
        {
            return BinaryExpression.CreateSequence();
        }

        public override string ToText
        {
            [System.Runtime.CompilerServices.SpecialName]
            get
            {
                return StringTable.xjd(-301351153);
            }
        }

        public override void AppendFormula(System.Text.StringBuilder builder, FormatOptions options)
        {
            builder.Append(':');
        }

        public override int ArgumentCount
        {
            [System.Runtime.CompilerServices.SpecialName]
            get
            {
                return 1;
            }
        }

        protected override FormulaValue2 ComputeArea(CellRange first, CellRange second, ArrayCellInfo arrayInfo, EvalContext3 context)
        {
            // The result spans the bounding box of both ranges: the smaller wtb and wtc, and the
            // larger wtg and wth. For example, wtb 1 and 3, wtc 1 and 0, wtg 2 and 3, and wth 2
            // and 0 give top 1, left 0, bottom 3 and right 2.
            int top = global::System.Math.Min(first.wtb(), second.wtb());
            int left = global::System.Math.Min(first.wtc(), second.wtc());
            int bottom = global::System.Math.Max(first.wtg(), second.wtg());
            int right = global::System.Math.Max(first.wth(), second.wth());
            CellRange area;
            if (top == bottom && left == right)
            {
                // A one-cell box uses the single-cell wst overload, and a non-null arrayInfo
                // selects the overloads that take it.
                area = global::System.ReferenceEquals(arrayInfo, null) ? CellRange.wst(top, left) : CellRange.wst(arrayInfo, top, left);
            }
            else
            {
                area = global::System.ReferenceEquals(arrayInfo, null) ? CellRange.wst(top, left, bottom, right) : CellRange.wst(arrayInfo, top, left, bottom, right);
            }
            return new ReferenceExpression(ResultKind, area);
        }
    }

    private sealed class DivideOperator : BinaryOperatorBase
    {
    }

    /// <summary>
    /// Class to represent the Multiplication operator sign "*".
    /// </summary>
    private sealed class MultiplyOperator : BinaryOperatorBase
    {
        public override byte OperatorCode
        {
            [System.Runtime.CompilerServices.SpecialName]
            get
            {
                return 5;
            }
        }

        public override ReferenceOperator CloneEmpty()
        {
            return new MultiplyOperator();
        }

        public override BinaryExpression CreateToken()
        {
            return BinaryExpression.CreateChoice();
        }

        public override string ToText
        {
            [System.Runtime.CompilerServices.SpecialName]
            get
            {
                return StringTable.xjd(-301358173);
            }
        }

        public override void AppendFormula(System.Text.StringBuilder builder, FormatOptions options)
        {
            builder.Append('*');
        }

        public override int ArgumentCount
        {
            [System.Runtime.CompilerServices.SpecialName]
            get
            {
                return 3;
            }
        }

        protected override FormulaValue2 ComputeValue(double left, double right, IEasingFunctions functions, bool flag)
        {
            return new NumberValue(functions.EaseOut(left, right));
        }
    }

    /// <summary>
    /// Class to represent the Reference Union operator sign ",".
    /// </summary>
    private sealed class UnionOperator : AreaOperatorBase
    {
    }

    private sealed class NullOperator : ReferenceOperator
    {
    }
}
