namespace DraneZo.Plugins;

/// <summary>
///     Provides options for resizing PDF documents.
///     Supports single or multiple input/output.
/// </summary>
public sealed class ResizeOptions : OrganizerBaseOptions
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ResizeOptions" /> class with default configuration values settings.
    /// </summary>
    public ResizeOptions()
    {
        // A4 is the default, so a new instance already has a defined target size.
        PageSize = PageSize.A4;
    }

    /// <summary>
    /// Page size to be set upon document pages.
    /// </summary>
    public PageSize PageSize { get; set; } 
}
