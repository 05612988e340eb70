/*
 * Replaces the base cost of an operand with a score over the range totals that
 * ElementScanner.SumRangeShallow returns. The score is how far the total before the operand lies
 * from an even share of the span's total, plus the share left after it for each remaining part.
 * Once the span has processed indx parts, every operand costs double.MaxValue.
 */
using System;
using System.Collections.Generic;

internal sealed class SpacingCostModel : Document2
{
    int indx;
    int NumD;
    int NumC;

    public SpacingCostModel(
        ILayoutNode2 node,
        PageWindow window,
        IGridSetter grid,
        int first,
        int last,
        IntVector3 start,
        IntVector3 end,
        bool isResiz,
        int index)
        : base(
            node,
            window,
            grid,
            first,
            last,
            start,
            end,
            isResiz,
            false,
            false)
    {
        indx = index;
        this.IcalcMode = true;
    }

    protected override double ComputeCost(DefaultFlags.SpanOptions span, OperandBase operand, int position, double value)
    {
        double originalLength = base.ComputeCost(span, operand, position, value);
        double KD;
        int remaining = indx - span.Processed;
        int operandIndex = Operators.IndexOf((IGraphicsState2)operand);
        // NumD and NumC are filled on the first call and then kept, so later spans reuse the
        // totals from the first span's StartIndex.
        if (NumD == 0)
        {
            NumD = ElementScanner.SumRangeShallow((List<IGraphicsState2>)Operators, span.StartIndex, Operators.Count - 1);
            NumC = NumD / indx;
        }

        int divideCoeff;
        int before = ElementScanner.SumRangeShallow((List<IGraphicsState2>)Operators, span.StartIndex, operandIndex - 1);
        int after = ElementScanner.SumRangeShallow((List<IGraphicsState2>)Operators, operandIndex, Operators.Count - 1);
        divideCoeff = 0;
        // With no parts remaining, divideCoeff stays zero.
        if (remaining > 0)
        {
            divideCoeff = after / remaining;
        }

        // Example: NumD 3000 and indx 3 give NumC 1000; before 400 gives KD 0.6, scaled to 0.72;
        // after 1200 with 2 parts remaining adds 0.6, for 1.32.
        KD = (NumC - before) / 1000f;
        originalLength = Math.Abs(KD);
        if (indx > 2)
        {
            if (KD > 0d)
            {
                originalLength *= 1.2f;
            }
        }
        else
        {
            if (KD < 0d)
            {
                originalLength *= 1.2f;
            }
        }

        originalLength += divideCoeff / 1000f;

        if (span.Processed >= indx)
        {
            originalLength = double.MaxValue;
        }
        return originalLength;
    }
}
