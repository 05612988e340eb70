namespace DraneZo.Annotations;

/// <summary>
/// The entire page is fit into the window.
/// </summary>
public sealed class FitExplicitDestination : ExplicitDestination
{
    /// <summary>
    /// Gets textual representation of the destination.
    /// </summary>
    /// <returns>Textual representation.</returns>
    public override string ToString()
    {
        // Formats with _culture. Example: page 3 gives "3 /Fit".
        return string.Format(_culture, "{0} /Fit", PageNumber);
    }
}
