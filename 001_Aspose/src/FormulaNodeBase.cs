/*
 * Base for formula nodes that report the Operator kind and have no source object. Conversions
 * evaluate the node through ziu and delegate to the value it returns. The internal helpers share
 * one pattern: when ArrayFormulaHelpers.bqoc(flags) is false they take a scalar path. Otherwise,
 * if the context's alwj is set and alwk is not, they set alwk, swap alwr for CellArea.cblm built
 * from its start row and column unless alwr.cblm() holds, and evaluate with bqoc(flags, 96). They
 * then restore alwr and clear alwk. There is no try/finally, so an exception from the inner call
 * leaves alwk set and alwr swapped.
 */
using System.Text;
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Rendering;
using Aspose.Cells.Utility;
internal abstract class FormulaNodeBase : ExpressionBase2
{
    public abstract bool IsVolatile();
    public abstract int ArgumentCount();
    public abstract string ToText();
    public abstract void AppendFormula(StringBuilder p0, FormatOptions p1);
    protected FormulaNodeBase() { }

    /// <summary>
    /// Nothing is cached at this level, so releasing does nothing.
    /// </summary>
    public override void ReleaseCache() { }

    public override bool ajou
    {
        get
        {
            return true;
        }
    }

    public override ValueKind4 nqj
    {
        get
        {
            return ValueKind4.Operator;
        }
    }

    public override object GetSource
    {
        get
        {
            return null;
        }
    }

    /// <summary>
    /// If ziu returns this node, the method returns null, because calling ConvertTo on the result
    /// would re-enter this method on the same node without end.
    /// </summary>
    public override object ConvertTo(EvalContext3 c)
    {
        FormulaValue2 e = ziu(c);
        if ((object)e == (object)this)
        {
            return null;
        }

        return e.ConvertTo(c);
    }

    public override FormulaValue2 GetConvertedValue(EvalContext3 c)
    {
        return ziu(c).GetConvertedValue(c);
    }

    public override bool zja
    {
        get
        {
            return false;
        }
    }

    public override bool zjb
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// On the scalar path, with alwj clear, a storage type other than 96 and bit 0 of g clear, the
    /// converted value is wrapped in an ArrayReference of kind 64; in the other cases
    /// GetIndexedPart gives the answer.
    /// </summary>
    internal Cursor2 ResolveValue(FormulaValue2 c, EvalContext3 e, int g)
    {
        if (!ArrayFormulaHelpers.bqoc(g))
        {
            if (!e.alwj && c.GetStorageType != (ValueKind6)96 && (g & 1) == 0)
            {
                c.GetConvertedValue(e);
                return new ArrayReference(c.GetConvertedValue(e), (ValueKind6)64, ValueKind4.Operator, false);
            }

            return c.GetIndexedPart(e, g);
        }

        // Outside an array context, or while an outer call has already set alwk, c is wrapped
        // unevaluated instead of being evaluated again.
        if (!e.alwj || e.alwk)
        {
            return new ArrayReference(c, (ValueKind6)64, ValueKind4.Operator, false);
        }

        e.alwk = true;
        CellArea i = e.alwr;
        Cursor2 o;
        // When i.cblm() holds, the area is evaluated as it is, and a result whose moe() is false
        // is wrapped first in ArrayWrapper and then in ArrayReference.
        if (i.cblm())
        {
            o = c.GetIndexedPart(e, ArrayFormulaHelpers.bqoc(g, (ValueKind6)96));
            if (!o.moe())
            {
                o = new ArrayReference(new ArrayWrapper(o), (ValueKind6)64, ValueKind4.Operator, false);
            }
        }
        else
        {
            e.alwr = CellArea.cblm(i.StartRow, i.StartColumn);
            o = c.GetIndexedPart(e, ArrayFormulaHelpers.bqoc(g, (ValueKind6)96));
            e.alwr = i;
        }

        e.alwk = false;
        return o;
    }

    /// <summary>
    /// Uses the same guard as ResolveValue and answers with c.IsEmpty. Unlike ResolveValue, a true
    /// alwr.cblm() returns true here without evaluating, and every skipped case returns true.
    /// </summary>
    internal bool TestNumeric(FormulaValue2 c, EvalContext3 e, int g)
    {
        if (!ArrayFormulaHelpers.bqoc(g))
        {
            if (!e.alwj && c.GetStorageType != (ValueKind6)96)
            {
                return true;
            }

            return c.IsEmpty(e, g);
        }

        if (!e.alwj || e.alwk || e.alwr.cblm())
        {
            return true;
        }

        CellArea i = e.alwr;
        e.alwk = true;
        e.alwr = CellArea.cblm(i.StartRow, i.StartColumn);
        bool o = c.IsEmpty(e, ArrayFormulaHelpers.bqoc(g, (ValueKind6)96));
        e.alwr = i;
        e.alwk = false;
        return o;
    }

    /// <summary>
    /// Same shape as TestNumeric, answered by c.IsRowVector.
    /// </summary>
    internal bool TestText(FormulaValue2 c, EvalContext3 e, int g)
    {
        if (!ArrayFormulaHelpers.bqoc(g))
        {
            if (!e.alwj && c.GetStorageType != (ValueKind6)96)
            {
                return true;
            }

            return c.IsRowVector(e, g);
        }

        if (!e.alwj || e.alwk || e.alwr.cblm())
        {
            return true;
        }

        CellArea i = e.alwr;
        e.alwk = true;
        e.alwr = CellArea.cblm(i.StartRow, i.StartColumn);
        bool o = c.IsRowVector(e, ArrayFormulaHelpers.bqoc(g, (ValueKind6)96));
        e.alwr = i;
        e.alwk = false;
        return o;
    }

    /// <summary>
    /// Same shape as TestNumeric, answered by c.IsColumnVector.
    /// </summary>
    internal bool TestBoolean(FormulaValue2 c, EvalContext3 e, int g)
    {
        if (!ArrayFormulaHelpers.bqoc(g))
        {
            if (!e.alwj && c.GetStorageType != (ValueKind6)96)
            {
                return true;
            }

            return c.IsColumnVector(e, g);
        }

        if (!e.alwj || e.alwk || e.alwr.cblm())
        {
            return true;
        }

        CellArea i = e.alwr;
        e.alwk = true;
        e.alwr = CellArea.cblm(i.StartRow, i.StartColumn);
        bool o = c.IsColumnVector(e, ArrayFormulaHelpers.bqoc(g, (ValueKind6)96));
        e.alwr = i;
        e.alwk = false;
        return o;
    }

    /// <summary>
    /// Same shape as TestNumeric, answered by c.GetSize; every skipped case returns the constant
    /// 4294967297 instead of true.
    /// </summary>
    internal long ResolveInteger(FormulaValue2 c, EvalContext3 e, int g)
    {
        if (!ArrayFormulaHelpers.bqoc(g))
        {
            if (!e.alwj && c.GetStorageType != (ValueKind6)96)
            {
                return 4294967297L;
            }

            return c.GetSize(e, g);
        }

        if (!e.alwj || e.alwk || e.alwr.cblm())
        {
            return 4294967297L;
        }

        CellArea i = e.alwr;
        e.alwk = true;
        e.alwr = CellArea.cblm(i.StartRow, i.StartColumn);
        long o = c.GetSize(e, ArrayFormulaHelpers.bqoc(g, (ValueKind6)96));
        e.alwr = i;
        e.alwk = false;
        return o;
    }

    /// <summary>
    /// c is an output array, and the skipped paths write 1 to both c[0] and c[1], so it needs at
    /// least two elements. Unlike the Test helpers, a true alwr.cblm() is evaluated rather than
    /// skipped.
    /// </summary>
    internal FormulaValue2 ResolveValueArray(int[] c, FormulaValue2 e, EvalContext3 g, int i)
    {
        if (!ArrayFormulaHelpers.bqoc(i))
        {
            if (!g.alwj && e.GetStorageType != (ValueKind6)96)
            {
                c[0] = 1;
                c[1] = 1;
                return e;
            }

            return e.ResolveRange(c, g, i);
        }

        // Skipped cases return e itself, not a wrapper.
        if (!g.alwj || g.alwk)
        {
            c[0] = 1;
            c[1] = 1;
            return e;
        }

        g.alwk = true;
        CellArea o = g.alwr;
        Cursor2 v;
        FormulaValue2 x;
        if (o.cblm())
        {
            v = e.GetIndexedPart(g, ArrayFormulaHelpers.bqoc(i, (ValueKind6)96));
            c[0] = 1;
            c[1] = 1;
            // A result whose moe() is true is marked with moa(true), which needs the cursor to be
            // an ArgumentBase, and its element (0, 0) is returned.
            if (v.moe())
            {
                ((ArgumentBase)v).moa(true);
                x = v.loz(0, 0);
            }
            else
            {
                x = new ArrayWrapper(v);
            }
        }
        else
        {
            g.alwr = CellArea.cblm(o.StartRow, o.StartColumn);
            x = e.ResolveRange(c, g, ArrayFormulaHelpers.bqoc(i, (ValueKind6)96));
            g.alwr = o;
        }

        g.alwk = false;
        return x;
    }

    /// <summary>
    /// Same as ResolveValueArray, except that the skipped paths write only c[0] and the delegation
    /// goes to ResolveRow.
    /// </summary>
    internal FormulaValue2 ResolveNumericArray(int[] c, FormulaValue2 e, EvalContext3 g, int i)
    {
        if (!ArrayFormulaHelpers.bqoc(i))
        {
            if (!g.alwj && e.GetStorageType != (ValueKind6)96)
            {
                c[0] = 1;
                return e;
            }

            return e.ResolveRow(c, g, i);
        }

        if (!g.alwj || g.alwk)
        {
            c[0] = 1;
            return e;
        }

        g.alwk = true;
        CellArea o = g.alwr;
        Cursor2 v;
        FormulaValue2 x;
        if (o.cblm())
        {
            v = e.GetIndexedPart(g, ArrayFormulaHelpers.bqoc(i, (ValueKind6)96));
            c[0] = 1;
            if (v.moe())
            {
                ((ArgumentBase)v).moa(true);
                x = v.loz(0, 0);
            }
            else
            {
                x = new ArrayWrapper(v);
            }
        }
        else
        {
            g.alwr = CellArea.cblm(o.StartRow, o.StartColumn);
            x = e.ResolveRow(c, g, ArrayFormulaHelpers.bqoc(i, (ValueKind6)96));
            g.alwr = o;
        }

        g.alwk = false;
        return x;
    }

    /// <summary>
    /// Same as ResolveNumericArray, but it delegates to ResolveColumn instead of ResolveRow.
    /// </summary>
    internal FormulaValue2 ResolveTextArray(int[] c, FormulaValue2 e, EvalContext3 g, int i)
    {
        if (!ArrayFormulaHelpers.bqoc(i))
        {
            if (!g.alwj && e.GetStorageType != (ValueKind6)96)
            {
                c[0] = 1;
                return e;
            }

            return e.ResolveColumn(c, g, i);
        }

        if (!g.alwj || g.alwk)
        {
            c[0] = 1;
            return e;
        }

        g.alwk = true;
        CellArea o = g.alwr;
        Cursor2 v;
        FormulaValue2 x;
        if (o.cblm())
        {
            v = e.GetIndexedPart(g, ArrayFormulaHelpers.bqoc(i, (ValueKind6)96));
            c[0] = 1;
            if (v.moe())
            {
                ((ArgumentBase)v).moa(true);
                x = v.loz(0, 0);
            }
            else
            {
                x = new ArrayWrapper(v);
            }
        }
        else
        {
            g.alwr = CellArea.cblm(o.StartRow, o.StartColumn);
            x = e.ResolveColumn(c, g, ArrayFormulaHelpers.bqoc(i, (ValueKind6)96));
            g.alwr = o;
        }

        g.alwk = false;
        return x;
    }
}
