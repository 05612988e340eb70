/*
 * Plain holder for a format, a transform point and an index that starts at −1; the setters store
 * values unchecked.
 */
using System;

internal sealed class CellBindingState : StateBase
{
    protected IPoint transform;
    protected ICurveMultiplier format;
    protected int Index = -1;

    public CellBindingState()
    {
    }

    public ICurveMultiplier GetFormat() => this.format;

    public void SetFormat(ICurveMultiplier c) => this.format = c;

    public IPoint GetTransform() => this.transform;

    public void SetTransform(IPoint c) => this.transform = c;

    public int GetIndex() => this.Index;

    public void SetIndex(int c) => this.Index = c;
}
