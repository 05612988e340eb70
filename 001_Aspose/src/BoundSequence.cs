/*
 * An array snapshot that, when synchronised with a context, re-resolves every non-null source
 * entry from a fixed index onward and leaves the earlier entries as the base sync set them.
 */
#pragma warning disable CS1591

using System;

internal sealed class BoundSequence : SnapshotArrayBase
{
    /// <summary>
    /// Index where re-resolution in SyncFrom starts. If it is at or past the length of
    /// originalPoints, nothing is re-resolved.
    /// </summary>
    private readonly int resolveFrom;

    public BoundSequence(EvalContext3 context, FormulaFunction function, FormulaValue2[] values, int start, int length, int firstResolved)
        : base(context, function, values, start, length)
    {
        resolveFrom = firstResolved;
    }

    public override FormulaCopy CloneWith(EvalContext3 context)
    {
        // The copy is sized by originalPoints but filled from points, so points must be at least
        // as long. A null context keeps the current node.
        FormulaValue2[] copy = new FormulaValue2[originalPoints.Length];
        Array.Copy(points, 0, copy, 0, copy.Length);
        return new BoundSequence(context == null ? node : context, sourceState, copy, index, count, resolveFrom);
    }

    public override void SyncFrom(EvalContext3 context)
    {
        // The base sync runs first. The loop then overwrites entries from resolveFrom on with
        // values resolved against the same context, skipping null sources.
        base.SyncFrom(context);
        if (originalPoints.Length > resolveFrom)
        {
            for (int i = resolveFrom; i < originalPoints.Length; i++)
            {
                if (originalPoints[i] != null)
                {
                    points[i] = originalPoints[i].Resolve(context);
                }
            }
        }
    }

    public override bool SetElementAt(int position, FormulaValue2 value)
    {
        // Stores into aabs rather than points and always returns false.
        aabs[position] = value;
        return false;
    }
}
