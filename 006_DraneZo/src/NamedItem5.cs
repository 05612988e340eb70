/// <summary>
/// Identifies this export format by name only.
/// </summary>
internal sealed class NamedItem5 : ExportFormat2
{
    /// <summary>
    /// Gets the name.
    /// </summary>
    /// <returns>The name.</returns>
    public override string GetName()
    {
        return StringDecoder2.GetString(1579381310);
    }
}
