/// <summary>
/// Represents a reserved helper.
/// </summary>
internal sealed class ReservedHelper
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ReservedHelper"/> class.
    /// </summary>
    public ReservedHelper()
    {
    }
}
