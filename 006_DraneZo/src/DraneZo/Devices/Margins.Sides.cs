/// <summary>
/// Repress margins for specified image device
/// </summary>
namespace DraneZo.Devices;

public sealed partial class Margins
{
    /// <summary>
    /// Values are stored as given, with no range check. TiffDevice copies them into MarginValues
    /// each time it builds writer options.
    /// </summary>
    private int left;
    private int right;
    private int top;
    private int bottom;

    /// <summary>
    /// Initializes a new instance of the <see cref="Margins"/> class.
    /// </summary>
    /// <param name="left">The left margin.</param>
    /// <param name="right">The right margin.</param>
    /// <param name="top">The top margin.</param>
    /// <param name="bottom">The botom margin.</param>
    public Margins(int left, int right, int top, int bottom)
    {
        // The parameter order is left, right, top, bottom, not left, top, right, bottom.
        this.left = left;
        this.right = right;
        this.top = top;
        this.bottom = bottom;
    }

    /// <summary>
    /// Gets or sets left margin.
    /// </summary>
    /// <value>The left margin.</value>
    public int Left
    {
        get { return left; }
        set { left = value; }
    }

    /// <summary>
    /// Gets or sets right margin.
    /// </summary>
    /// <value>The right margin.</value>
    public int Right
    {
        get { return right; }
        set { right = value; }
    }

    /// <summary>
    /// Gets or sets top margin.
    /// </summary>
    /// <value>The top.</value>
    public int Top
    {
        get { return top; }
        set { top = value; }
    }

    /// <summary>
    /// Gets or sets bottom margin.
    /// </summary>
    /// <value>The bottom margin.</value>
    public int Bottom
    {
        get { return bottom; }
        set { bottom = value; }
    }
}
