/// <summary>
/// Reports a Separation color space whose value sits at index 0: the constructor passes a
/// one-element array {0.0} to agae, Value reads agad()[0] and SetValue calls agah with index 0.
/// GetDefaultValues returns one shared static array {0.0, 1.0}, and Label is a separate string.
/// </summary>
internal sealed class LinearScale : ColorSpace2
{
    private string label;

    public LinearScale() : base()
    {
        this.agae(new double[]
        {
            0.0
        });
    }

    public LinearScale(double value) : this()
    {
        this.SetValue(value);
    }

    private static readonly double[] defaultValues = new double[]
    {
        0.0,
        1.0
    };

    public double Value()
    {
        return this.agad()[0];
    }

    public void SetValue(double value)
    {
        this.agah(value, 0);
    }

    public string Label()
    {
        return this.label;
    }

    public void SetLabel(string value)
    {
        this.label = value;
    }

    protected override double[] GetDefaultValues()
    {
        return defaultValues;
    }

    public override ColorSpaceKind __n506e35da121caebbd813cdac()
    {
        return ColorSpaceKind.Separation;
    }
}
