/// <summary>
/// Represents a zooming type for PDF.
/// </summary>
internal enum FitMode : int
{
    /// <summary>
    /// Default is 0, so an unassigned FitMode reads as Default.
    /// </summary>
    Default,
    FitHeight,
    FitWidth,
    FitRect
}
