namespace DraneZo.Annotations;

/// <summary>
/// Fits the page's height within the window.
/// Its left coordinate is positioned at the left edge of the window.
/// The page contents are scrolled horizontally as ncecessary to display the left edge.
/// </summary>
public sealed class FitVExplicitDestination : ExplicitDestination
{
    /// <summary>
    /// Gets left coordinate.
    /// </summary>
    public double Left => GetNumber(position: 2);

    /// <summary>
    /// Gets textual representation of the destination.
    /// </summary>
    /// <returns>Textual representation.</returns>
    public override string ToString()
    {
        // Left is array position 2, after page and name. Example: page 2, left 72 gives "2 /FitV
        // 72", using _culture's number format.
        return string.Format(_culture, "{0} /FitV {1}", PageNumber, Left);
    }
}
