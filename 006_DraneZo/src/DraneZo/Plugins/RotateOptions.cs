namespace DraneZo.Plugins;

/// <summary>
///     Provides options for rotating PDF documents.
///     Supports single or multiple input/output.
/// </summary>
public sealed class RotateOptions : OrganizerBaseOptions
{
    /// <summary>
    /// Initializes a new instance of the <see cref="RotateOptions" /> class with default configuration values settings.
    /// </summary>
    public RotateOptions()
    {
        // Rotation.None is the default until a caller sets another value.
        Rotation = Rotation.None;
    }

    /// <summary>
    /// Rotation to be made.
    /// </summary>
    public Rotation Rotation { get; set; }
}
