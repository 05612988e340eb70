#pragma warning disable CS1591

/// <summary>
/// Represents an input parameter entry.
/// </summary>
internal sealed class InputParam : FileEntryInfo
{
    /// <summary>
    /// Initializes a new instance of the <see cref="InputParam"/> class.
    /// </summary>
    public InputParam()
    {
    }
}
