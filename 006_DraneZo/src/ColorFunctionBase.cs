/// <summary>
/// Evaluate yields a value from two inputs, and Apply stores such a value at a component index.
/// </summary>
internal abstract class ColorFunctionBase
{
    public abstract double Evaluate(double x, double y);

    public abstract void Apply(IColorComponent component, int index, double value);
}
