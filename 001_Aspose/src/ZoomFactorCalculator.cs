/*
 * Accumulates a product of the numeric values fed through SetElementAt. EnsureOwnArray must run
 * first: it marks the product valid and starts it at 1.0. Each element is resolved against beuq.
 * When nqn is true, the value and its index are stored and true is returned. A non-number, or a
 * number for which aium is true, clears the valid flag for good; otherwise aiuj multiplies the
 * product. For example, 2, 3 and 4 give 24. Current2 and Seek return the product, or
 * NumberValue.aiug once it is invalid; Seek ignores advance.
 */
using Aspose.Cells.Utility;

internal sealed class ZoomFactorCalculator : CalculationBase, IScalable2, IRowCursor, FormulaCopy
{
    public ZoomFactorCalculator(EvalContext3 source)
        : base(source)
    {
    }

    public override FormulaCopy WithSource(EvalContext3 source)
    {
        // A null source keeps the current beuq.
        EvalContext3 context = source ?? beuq;
        return new ZoomFactorCalculator(context);
    }

    public void EnsureOwnArray()
    {
        beur = true;
        beut = 1.0;
    }

    public bool SetElementAt(int index, FormulaValue2 value)
    {
        // The nqn check runs even after the product has become invalid, so such a value is still
        // captured.
        FormulaValue2 resolved = value.nql(beuq);
        if (resolved.nqn())
        {
            beus = index;
            beuu = resolved;
            return true;
        }

        if (beur)
        {
            if (!resolved.nqm())
            {
                beur = false;
            }
            else
            {
                NumberValue number = (NumberValue)resolved;
                if (number.aium())
                {
                    beur = false;
                }
                else
                {
                    beut *= number.aiuj();
                }
            }
        }

        return false;
    }

    public FormulaValue2 Current2()
    {
        FormulaValue2 result;
        if (beur)
        {
            NumberValue number = new NumberValue(beut);
            result = number;
        }
        else
        {
            result = NumberValue.aiug;
        }

        return result;
    }

    public FormulaValue2 Seek(bool advance)
    {
        FormulaValue2 result;
        if (beur)
        {
            NumberValue number = new NumberValue(beut);
            result = number;
        }
        else
        {
            result = NumberValue.aiug;
        }

        return result;
    }
}
