namespace DraneZo.Annotations;

/// <summary>
/// Bounding box of the specified page is fit into the window.
/// Its left coordinate is positioned at the left edge of the window.
/// The page contents are scrolled horizontally as ncecessary to display the left edge.
/// </summary>
public sealed class FitBVExplicitDestination : ExplicitDestination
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
        // Left is array position 2, after page and name. Example: page 3, left 36.5 gives "3
        // /FitBV 36.5", using _culture's decimal separator.
        return string.Format(_culture, "{0} /FitBV {1}", PageNumber, Left);
    }
}
