#pragma warning disable CS1591

/// <summary>
/// Represents the current text reader token.
/// </summary>
internal sealed class CurrentTextReader : LabeledIntToken
{
    /// <summary>
    /// Initializes a new instance of the <see cref="CurrentTextReader"/> class.
    /// </summary>
    public CurrentTextReader()
        : base(1, StringTable.GetString2(-231421824), 1073742052)
    {
    }
}
