namespace DraneZo.Text;

/// <summary>
///     Information related to individual character.
/// </summary>
public sealed class CharInfo
{
    private Position pos;

    private Rectangle rect;

    /// <summary>
    /// Created only by the library; the position and rectangle are stored as given and exposed
    /// read-only.
    /// </summary>
    internal CharInfo(Position position, Rectangle rectangle)
    {
        pos = position;
        rect = rectangle;
    }

    /// <summary>
    ///     Gets the position of the character.
    /// </summary>
    public Position Position
    {
        get
        {
            return pos;
        }
    }

    /// <summary>
    ///     Gets the character rectangle.
    /// </summary>
    public Rectangle Rectangle
    {
        get
        {
            return rect;
        }
    }
}
