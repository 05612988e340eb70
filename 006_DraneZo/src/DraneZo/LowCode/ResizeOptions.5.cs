namespace DraneZo.LowCode;
/// <summary>
/// Provides resize page functionality.
/// </summary>
public sealed class ResizeOptions : OrganizerBaseOptions
{
    /// <summary>
    /// Initializes a new instance of ResizeOptions class.
    /// </summary>
    public ResizeOptions()
    {
        // Defaults to A4 until the caller sets a size.
        PageSize = PageSize.A4;
    }
    /// <summary>
    /// Gets or sets the page size.
    /// </summary>
    public PageSize PageSize { get; set; }
}
