namespace DraneZo.Devices;

/// <summary>
/// Represents resolution for the output image.
/// </summary>
public sealed class Resolution
{
    #region Fields

    /// <summary>
    /// Dots per inch on each axis. Devices keep a reference to this instance, so changing X or Y
    /// after construction affects later conversions.
    /// </summary>
    private int _valueX;
    private int _valueY;

    #endregion

    #region Constructors

    /// <summary>
    /// Create instance of the <see cref="Resolution"/> class with specified value.
    /// </summary>
    /// <param name="value">Resolution value for both X and Y axisses.</param>
    public Resolution(int value)
    {
        // The same value is used for both axes; for example, 150 gives 150 × 150.
        var xvalue = value;
        var yvalue = value;
        _valueX = xvalue;
        _valueY = yvalue;
    }

    /// <summary>
    /// Create instance of the <see cref="Resolution"/> class with specified values.
    /// </summary>
    /// <param name="valueX">Resolution value for X axis.</param>
    /// <param name="valueY">Resolution value for Y axis.</param>
    public Resolution(int valueX, int valueY)
    {
        _valueX = valueX;
        _valueY = valueY;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets resolution value for X axis.
    /// </summary>
    public int X { get => _valueX; set => _valueX = value; }

    /// <summary>
    /// Gets or sets resolution value for Y axis.
    /// </summary>
    public int Y { get => _valueY; set => _valueY = value; }

    #endregion
}
