namespace DraneZo.Annotations;


/// <summary>
/// Bounding box of the specified page is fit into the window.
/// </summary>
public sealed class FitBExplicitDestination : ExplicitDestination
{
    /// <summary>
    /// Gets textual representation of the destination.
    /// </summary>
    /// <returns>Textual representation.</returns>
    public override string ToString()
    {
        // Formats with _culture. Example: page 3 gives "/Fit 3".
        return string.Format(_culture, "/Fit {0}", PageNumber);
    }
}
