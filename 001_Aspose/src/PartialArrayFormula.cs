/*
 * Array formula snapshot whose fixedIndices name the points that SyncFrom leaves untouched and the
 * result slots that SetElementAt writes.
 */
using System;

internal sealed class PartialArrayFormula : SnapshotArrayBase
{
    private readonly int[] fixedIndices;

    public PartialArrayFormula(EvalContext3 context, FormulaFunction function, FormulaValue2[] values, int start, int length, int[] fixedIndices)
        : base(context, function, values, start, length)
    {
        this.fixedIndices = fixedIndices;
    }

    /// <summary>
    /// The clone gets its own copy of points but shares the fixedIndices array; a null context
    /// keeps node.
    /// </summary>
    public override FormulaCopy CloneWith(EvalContext3 context)
    {
        FormulaValue2[] copy = new FormulaValue2[originalPoints.Length];
        Array.Copy(points, 0, copy, 0, copy.Length);
        return new PartialArrayFormula(context == null ? node : context, sourceState, copy, index, count, fixedIndices);
    }

    public override void SyncFrom(EvalContext3 context)
    {
        base.SyncFrom(context);
        // Points are re-resolved only when there are more points than fixed indices; those listed
        // in fixedIndices keep their current values.
        if (originalPoints.Length > fixedIndices.Length)
        {
            for (int n = 0; n < originalPoints.Length; n++)
            {
                bool refresh = true;
                for (int k = 0; k < fixedIndices.Length; k++)
                {
                    if (n == fixedIndices[k])
                    {
                        refresh = false;
                        break;
                    }
                }
                if (refresh)
                {
                    points[n] = originalPoints[n].Resolve(context);
                }
            }
        }
    }

    public override bool SetElementAt(int position, FormulaValue2 value)
    {
        // position indexes fixedIndices, not results: with fixedIndices {2, 5}, position 1 writes
        // results[5]. It always returns false.
        results[fixedIndices[position]] = value;
        return false;
    }
}
