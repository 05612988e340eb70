/// <summary>
/// Represents point of Resolution
/// </summary>
namespace DraneZo.Devices;

/// <summary>
/// Dots per inch on each axis. Values are mutable and unchecked, and devices keep the instance
/// passed in, so later changes reach their renders.
/// </summary>
public sealed class Resolution
{
    private int x;
    private int y;

    /// <summary>
    /// Initializes a new instance of the <see cref="Resolution" /> class.
    /// </summary>
    /// <param name="value">The value.</param>
    public Resolution(int value)
    {
        // The same value is used on both axes.
        y = value;
        x = value;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="Resolution" /> class.
    /// </summary>
    /// <param name="valueX">The value X.</param>
    /// <param name="valueY">The value Y.</param>
    public Resolution(int valueX, int valueY)
    {
        x = valueX;
        y = valueY;
    }

    /// <summary>
    /// Gets or sets X point.
    /// </summary>
    /// <value>The x.</value>
    public int X
    {
        get { return x; }
        set { x = value; }
    }

    /// <summary>
    /// Gets or sets Y point.
    /// </summary>
    /// <value>The y.</value>
    public int Y
    {
        get { return y; }
        set { y = value; }
    }
}
