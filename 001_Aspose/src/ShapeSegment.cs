/*
 * Formula node holding a slice of a function's arguments. It keeps the evaluation context, a
 * rebuilt FormulaFunction over a working argument array, the function's original arguments, the
 * slice start and length, and a flag. The copy constructor duplicates the working array while
 * sharing the original arguments. SyncFrom pushes the adrq and adrr values from another context
 * into the held one.
 */
using System;
using System.Runtime.CompilerServices;

internal abstract class ShapeSegment : FormulaCopy
{
    protected readonly EvalContext3 node;

    protected readonly FormulaFunction sourceState;

    protected readonly FormulaValue2[] originalPoints;

    protected readonly FormulaValue2[] points;

    protected readonly int index;

    protected readonly int count;

    protected bool isDirty;

    public abstract FormulaCopy CloneWith(EvalContext3 p0);

    public ShapeSegment(EvalContext3 loc, FormulaFunction base_, FormulaValue2[] args_, int firstArgIndex, int numArgs)
    {
        node = loc;
        // The rebuilt function keeps the base function's result class and token but takes args_,
        // the same array stored in points.
        sourceState = new FormulaFunction(base_.ResultClass(), base_.GetToken(), args_);
        originalPoints = base_.GetArguments();
        points = args_;
        index = firstArgIndex;
        count = numArgs;
        isDirty = false;
    }

    protected ShapeSegment(PairedSlotNode original)
    {
        node = original.node;
        // Only the working array is copied. sourceState is then rebuilt over the copy, so changes
        // in one instance stay out of the other, while originalPoints remains shared.
        points = new FormulaValue2[original.points.Length];
        Array.Copy(original.points, 0, points, 0, points.Length);
        sourceState = new FormulaFunction(original.sourceState.ResultClass(), original.sourceState.GetToken(), points);
        originalPoints = original.originalPoints;
        index = original.index;
        count = original.count;
        isDirty = original.isDirty;
    }

    public virtual void SyncFrom(EvalContext3 loc)
    {
        // Reference comparison: when the same context is passed, nothing is copied; otherwise the
        // held context is updated in place.
        if ((object)loc != (object)node)
        {
            node.adrq = loc.adrq;
            node.adrr = loc.adrr;
        }
    }

    [SpecialName]
    public virtual bool Visible()
    {
        return isDirty;
    }

    [SpecialName]
    public virtual void IsCopyOnWrite(bool flag)
    {
        isDirty = flag;
    }

    [SpecialName]
    public ValueKind4 GetFunctionKind()
    {
        return ValueKind4.Function;
    }
}
