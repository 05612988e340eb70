/*
 * Abstract base for formula tokens that a FormulaParser3 resolves and reduces and a
 * PassThroughFilter visits. Defaults treat a node as non-terminal, continuable and non-empty.
 */
using System;
using System.Text;

internal abstract class VisitableNode2 : Token2, IFormulaToken
{
    public abstract byte PeekByte { get; }
    public abstract ValueKind6 Peek { get; }

    protected VisitableNode2() { }

    public virtual bool IsTerminal
    {
        get { return false; }
    }
    public virtual bool CanContinue
    {
        get { return true; }
    }
    public virtual bool IsEmpty
    {
        get { return false; }
    }

    /// <summary>
    /// Returns the node itself unless overridden.
    /// </summary>
    public virtual Token2 ResolveSelf(char[] c, FormulaParser3 e)
    {
        return this;
    }

    public abstract Token2 Resolve(char[] p, FormulaParser3 e, FrameBuffer k);

    /// <summary>
    /// Passes one fixed string-table message to the parser's adsn and returns false every time.
    /// </summary>
    public virtual bool ReportError(Token2 c, FormulaParser3 e)
    {
        e.adsn(StringTable.xjd(-301449285));
        return false;
    }

    public abstract Token2 ReduceWith(char[] p, FormulaParser3 e, FrameBuffer k);
    public abstract FormulaValue2 ReduceTo(char[] p, FormulaParser3 e);

    public virtual Token2 Accept(PassThroughFilter c)
    {
        // When blic is zero, the filter may replace this node with whatever Apply returns.
        // Otherwise the node is kept and only its children are visited.
        if (c.blic == 0)
        {
            return c.Apply(this);
        }
        this.VisitChildren(c);
        return this;
    }

    /// <summary>
    /// Does nothing by default, so nodes without children need no override.
    /// </summary>
    public virtual void VisitChildren(PassThroughFilter c) { }

    public abstract int Index { get; }
    public abstract Token2 FromIndex(int i);
    public abstract Token2 Reset();

    public abstract void AppendTo(System.Text.StringBuilder t);
    public abstract void AppendTo(char[] c, FormulaParser3 e, System.Text.StringBuilder t);
}
