/*
 * An abstract formula node that wraps a single inner FormulaValue2 and forwards most queries to
 * it. When a transformation of the inner node yields a different node, it builds a fresh wrapper
 * of the same concrete type through CloneEmpty. Static factories produce four concrete subclasses,
 * two of which derive from a base that adds a double-to-double Evaluate. Several array-related
 * methods delegate to the inner node only when the context's alwj flag is set, or the inner value
 * peeks as Array, or alwn is set and bqoc(index) holds. Otherwise they treat the node as a single
 * 1x1 value. The node always reports itself as volatile.
 */
using System;
using System.Diagnostics;
using System.Text;
using Aspose.Cells;

internal abstract partial class ForwardingExpression : FormulaNodeBase
{
    /// <summary>
    /// The inner node is null until SetInner or a copy assigns it, and the forwarding methods
    /// dereference it without a null check.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected FormulaValue2 inner;

    /// <summary>
    /// Must return a new instance of the same concrete subclass with no inner node. The
    /// copy-on-change paths then assign the new inner to it.
    /// </summary>
    public abstract ForwardingExpression CloneEmpty();

    /// <summary>
    /// Supplies the empty PatternNodeBase that nqj(EvalContext2) fills with the translated inner
    /// node.
    /// </summary>
    public abstract PatternNodeBase CreateResult();

    public static ForwardingExpression CreateConstant()
    {
        return new ForwardingExpression.PlainForwarder();
    }

    public static ForwardingExpression CreateFirstFunction()
    {
        return new ForwardingExpression.FirstFunctionForwarder();
    }

    public static ForwardingExpression CreateSecondFunction()
    {
        return new ForwardingExpression.SecondFunctionForwarder();
    }

    public static ForwardingExpression CreateFlagged()
    {
        return new ForwardingExpression.FlaggedForwarder();
    }

    public FormulaValue2 GetInner()
    {
        return this.inner;
    }

    public void SetInner(FormulaValue2 value)
    {
        this.inner = value;
    }

    public override bool ziu(EvalContext3 context, int index)
    {
        return this.inner.ziu(context, index);
    }

    public override bool IsVolatile()
    {
        return true;
    }

    /// <summary>
    /// Copy-on-change: if the inner node comes back unchanged, this same node is returned, so
    /// unchanged subtrees stay shared. Otherwise a clone gets the new inner and this node is left
    /// untouched.
    /// </summary>
    public override FormulaValue2 nqh(int index)
    {
        FormulaValue2 value = this.inner.nqh(index);
        if (value == this.inner)
        {
            return this;
        }
        ForwardingExpression copy = this.CloneEmpty();
        copy.inner = value;
        return copy;
    }

    public override Token2 nqj(EvalContext2 context)
    {
        PatternNodeBase result = this.CreateResult();
        result.ReplaceInner(this.inner.nqj(context));
        return result;
    }

    public override ValueKind6 Peek()
    {
        return this.inner.Peek();
    }

    /// <summary>
    /// Collapses every inner kind other than Array into Value.
    /// </summary>
    public override ValueKind6 nqh(EvalContext3 context)
    {
        if (this.inner.nqh(context) == ValueKind6.Array)
        {
            return ValueKind6.Array;
        }
        return ValueKind6.Value;
    }

    public override void zis()
    {
        this.inner.zis();
    }

    public override AccessKind nqk(EvalContext3 context, int index)
    {
        return this.inner.nqk(context, index);
    }

    /// <summary>
    /// Unlike the copy-on-change overloads, this replaces inner in place and returns this same
    /// node.
    /// </summary>
    public override FormulaValue2 nqj(EvalContext3 context, int index, Workbook workbook)
    {
        this.inner = this.inner.nqj(context, index, workbook);
        return this;
    }

    public override bool nqm(EvalContext3 context)
    {
        return this.inner.nqm(context);
    }

    public override CacheKind nqj(EvalContext3 context, bool flag)
    {
        return this.inner.nqj(context, flag);
    }

    public override bool nqj(EvalContext3 context, int row, int column, bool flag)
    {
        return this.inner.nqj(context, row, column, flag);
    }

    public override bool nqh(EvalContext3 context, bool flag)
    {
        return this.inner.nqh(context, flag);
    }

    /// <summary>
    /// The node's own formula text is written before the inner node's text.
    /// </summary>
    public override void nqj(StringBuilder builder, FormatOptions options)
    {
        this.AppendFormula(builder, options);
        this.inner.nqj(builder, options);
    }

    /// <summary>
    /// Under the array condition, a non-scalar inner view is wrapped in a CachedCellView, marked
    /// Array when inner peeks Array and Value otherwise. In every other case inner.nqj(0) is called
    /// and this node is returned as a Value-kind ArrayReference.
    /// </summary>
    public override Cursor2 nql(EvalContext3 context, int index)
    {
        if (context.alwj || this.inner.Peek() == ValueKind6.Array || (context.alwn && ArrayFormulaHelpers.bqoc(index)))
        {
            Cursor2 view = this.inner.nql(context, index);
            if (!view.IsScalar())
            {
                return new CachedCellView((this.inner.Peek() == ValueKind6.Array) ? ValueKind6.Array : ValueKind6.Value, ValueKind4.Operator, view, new BufferedSegment2(context, this, context.adrq, context.adrr), context);
            }
        }
        this.inner.nqj(0);
        return new ArrayReference(this, ValueKind6.Value, ValueKind4.Operator, false);
    }

    public override bool nqj(EvalContext3 context, int index)
    {
        return (!context.alwj && this.inner.Peek() != ValueKind6.Array && (!context.alwn || !ArrayFormulaHelpers.bqoc(index))) || this.inner.nqj(context, index);
    }

    public override bool nqh(EvalContext3 context, int index)
    {
        return (!context.alwj && this.inner.Peek() != ValueKind6.Array && (!context.alwn || !ArrayFormulaHelpers.bqoc(index))) || this.inner.nqh(context, index);
    }

    public override bool nqm(EvalContext3 context, int index)
    {
        return (!context.alwj && this.inner.Peek() != ValueKind6.Array && (!context.alwn || !ArrayFormulaHelpers.bqoc(index))) || this.inner.nqm(context, index);
    }

    /// <summary>
    /// Outside the array condition, this returns the fixed constant without consulting the inner
    /// node.
    /// </summary>
    public override long nqn(EvalContext3 context, int index)
    {
        if (context.alwj || this.inner.Peek() == ValueKind6.Array || (context.alwn && ArrayFormulaHelpers.bqoc(index)))
        {
            return this.inner.nqn(context, index);
        }
        return 4294967297L;
    }

    /// <summary>
    /// The bounds array must hold at least two entries. Both are set to 1 whenever no new copy is
    /// returned, which includes the case where the condition held but inner came back unchanged.
    /// </summary>
    public override FormulaValue2 nqj(int[] bounds, EvalContext3 context, int index)
    {
        if (context.alwj || this.inner.Peek() == ValueKind6.Array || (context.alwn && ArrayFormulaHelpers.bqoc(index)))
        {
            FormulaValue2 value = this.inner.nqj(bounds, context, index);
            if (value != this.inner)
            {
                ForwardingExpression copy = this.CloneEmpty();
                copy.inner = value;
                return copy;
            }
        }
        bounds[0] = 1;
        bounds[1] = 1;
        return this;
    }

    /// <summary>
    /// Only bounds[0] is written on the fallback path, so a one-entry array is enough here.
    /// </summary>
    public override FormulaValue2 nqh(int[] bounds, EvalContext3 context, int index)
    {
        if (context.alwj || this.inner.Peek() == ValueKind6.Array || (context.alwn && ArrayFormulaHelpers.bqoc(index)))
        {
            FormulaValue2 value = this.inner.nqh(bounds, context, index);
            if (value != this.inner)
            {
                ForwardingExpression copy = this.CloneEmpty();
                copy.inner = value;
                return copy;
            }
        }
        bounds[0] = 1;
        return this;
    }

    public override FormulaValue2 nqm(int[] bounds, EvalContext3 context, int index)
    {
        if (context.alwj || this.inner.Peek() == ValueKind6.Array || (context.alwn && ArrayFormulaHelpers.bqoc(index)))
        {
            // Uses the matching one-bound inner call, and resets only bounds[0].
            FormulaValue2 value = this.inner.nqm(bounds, context, index);
            if (value != this.inner)
            {
                ForwardingExpression copy = this.CloneEmpty();
                copy.inner = value;
                return copy;
            }
        }
        bounds[0] = 1;
        return this;
    }

    /// <summary>
    /// Two nodes match only if the other reports Operator kind, has the same PeekByte value and has
    /// an equal inner node.
    /// </summary>
    public override bool nqj(FormulaValue2 other)
    {
        if (other.nqj() != ValueKind4.Operator)
        {
            return false;
        }
        if (((FormulaNodeBase)other).PeekByte() != this.PeekByte())
        {
            return false;
        }
        ForwardingExpression expression = (ForwardingExpression)other;
        return this.inner.nqj(expression.inner);
    }

    /// <summary>
    /// Returns this node when it equals the other; otherwise the question is passed to the inner
    /// node.
    /// </summary>
    public override FormulaValue2 nqh(FormulaValue2 other)
    {
        if (this.nqj(other))
        {
            return this;
        }
        return this.inner.nqh(other);
    }

    public override void nqj(NodeBase visitor)
    {
        // The inner node is replaced only when the visitor accepts it, taking whatever the visitor
        // then reports as current.
        if (visitor.Accept(this.inner))
        {
            this.inner = visitor.Current();
        }
    }

    private sealed partial class PlainForwarder : ForwardingExpression
    {
    }

    private sealed partial class FlaggedForwarder : ForwardingExpression
    {
    }

    private sealed partial class FirstFunctionForwarder : FunctionForwarderBase
    {
    }

    private sealed partial class SecondFunctionForwarder : FunctionForwarderBase
    {
    }

    /// <summary>
    /// This base adds a scalar Evaluate to the two function forwarders; the plain and flagged
    /// forwarders do not have it.
    /// </summary>
    private abstract class FunctionForwarderBase : ForwardingExpression
    {
        public abstract double Evaluate(double value);
    }
}
