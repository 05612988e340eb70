namespace DraneZo.Annotations;

/// <summary>
/// Bounding box of the specified page is fit into the window.
/// Its top coordinates are positioned at the top edge of the window.
/// The page contents are scrolled vertically as necessary to display the top edge.
/// </summary>
public sealed class FitBHExplicitDestination : ExplicitDestination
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
        // Top is array position 2, after page and name. Example: page 3, top 720.5 gives "3 /FitBH
        // 720.5", using _culture's decimal separator.
        return string.Format(_culture, "{0} /FitBH {1}", PageNumber, Top);
    }
}
