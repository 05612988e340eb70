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
        // Formats with _culture. Example: page 3 gives "3 /FitB".
        return string.Format(_culture, "{0} /FitB", PageNumber);
    }
}
