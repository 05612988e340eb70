/*
 * Pairs two layer grids through the base class and binds them to an anchor value that is checked
 * at construction.
 */
using System;

/// <summary>
/// Reference pair bound to an anchor value.
/// </summary>
internal sealed class SourceBoundOperation : ReferencePair
{
    private AnchorValue target;

    public SourceBoundOperation(AnchorValue target, LayerGrid first, LayerGrid second)
        : base(first, second)
    {
        // Rejects the target whenever its fycs check returns true, before anything is stored.
        if (target.fycs())
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1579431474));
        }
        SetTarget(target);
    }

    internal AnchorValue GetTarget()
    {
        return this.target;
    }

    private void SetTarget(AnchorValue target)
    {
        this.target = target;
    }
}
