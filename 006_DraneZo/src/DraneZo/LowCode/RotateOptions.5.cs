namespace DraneZo.LowCode;
/// <summary>
/// Provides rotate page functionality.
/// </summary>
public sealed class RotateOptions : OrganizerBaseOptions
{
    /// <summary>
    /// Initializes a new instance of RotateOptions class.
    /// </summary>
    public RotateOptions()
    {
        // Defaults to Rotation.None until the caller sets an angle.
        Rotation = Rotation.None;
    }

    /// <summary>
    /// Gets or sets the rotation angle.
    /// </summary>
    public Rotation Rotation { get; set; }
}
