namespace DraneZo.Devices;

/// <summary>
/// Represents margins of an image.
/// </summary>
public sealed class Margins
{
    #region Fields

    private int _left;
    private int _right;
    private int _top;
    private int _bottom;

    #endregion

    #region Constructors

    /// <summary>
    /// Creates instance of the <see cref="Margins"/> class with specified values.
    /// </summary>
    /// <param name="left">Left margin.</param>
    /// <param name="right">Right margin.</param>
    /// <param name="top">Top margin.</param>
    /// <param name="bottom">Bottom margin.</param>
    public Margins(int left, int right, int top, int bottom)
    {
        // Values are stored as given, with no range check. TiffDevice copies them into Margins2
        // every time it builds options, so later edits through the setters take effect on the next
        // conversion.
        _left = left;
        _right = right;
        _top = top;
        _bottom = bottom;
    }

    #endregion

    #region Инкапсуляция

    /// <summary>
    /// Gets or sets left margin.
    /// </summary>
    public int Left { get => _left; set => _left = value; }

    /// <summary>
    /// Gets or sets right margin.
    /// </summary>
    public int Right { get => _right; set => _right = value; }

    /// <summary>
    /// Gets or sets top margin.
    /// </summary>
    public int Top { get => _top; set => _top = value; }

    /// <summary>
    /// Gets or sets bottom margin.
    /// </summary>
    public int Bottom { get => _bottom; set => _bottom = value; }

    #endregion
}
