namespace DraneZo.Annotations;

/// <summary>
/// Fits the page's width within the window.
/// Its top coordinates are positioned at the top edge of the window.
/// The page contents are scrolled vertically as necessary to display the top edge.
/// </summary>
public sealed class FitHExplicitDestination : ExplicitDestination
{
    /// <summary>
    /// Gets top coordinate.
    /// </summary>
    public double Top => GetNumber(position: 2);

    /// <summary>
    /// Gets textual representation of the destination.
    /// </summary>
    /// <returns>Textual representation.</returns>
    public override string ToString()
    {
        // Top is array position 2, after page and name. Example: page 2, top 500 gives "2 /FitH
        // 500", using _culture's number format.
        return string.Format(_culture, "{0} /FitH {1}", PageNumber, Top);
    }
}
