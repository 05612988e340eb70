/*
 * Mutable holder of a NumberKind with either one double or an array of doubles. Every constructor
 * sets the kind through SetKind, so the LineTo initializer is always replaced. The value stays 0
 * and the array null unless given.
 */
using Aspose.Diagram;

sealed class TransformState
{
    private double value;

    private double[] values;

    private NumberKind kind = NumberKind.LineTo;

    public TransformState(NumberKind kind)
    {
        SetKind(kind);
    }

    public TransformState(NumberKind kind, double value)
    {
        SetKind(kind);
        this.value = value;
    }

    public TransformState(NumberKind kind, double[] values)
    {
        SetKind(kind);
        // The array is stored by reference, so later changes by the caller show through GetValues.
        this.values = values;
    }

    public double GetValue()
    {
        return value;
    }

    public void SetValue(double value)
    {
        this.value = value;
    }

    public double[] GetValues()
    {
        return values;
    }

    public void SetValues(double[] values)
    {
        this.values = values;
    }

    public NumberKind GetKind()
    {
        return kind;
    }

    public void SetKind(NumberKind kind)
    {
        this.kind = kind;
    }
}
