namespace DraneZo.Annotations;

/// <summary>
/// Represents a rectangle on the specified page that is fit into the window.
/// </summary>
public sealed class FitRExplicitDestination : ExplicitDestination
{
    /// <summary>
    /// Gets left coordinate.
    /// </summary>
    public double Left => GetNumber(position: 2);

    /// <summary>
    /// Gets bottom coordinate.
    /// </summary>
    public double Bottom => GetNumber(position: 3);

    /// <summary>
    /// Gets right coordinate.
    /// </summary>
    public double Right => GetNumber(position: 4);

    /// <summary>
    /// Gets top coordinate.
    /// </summary>
    public double Top => GetNumber(position: 5);
}
