/// <summary>
/// Represents a configuration holder.
/// </summary>
internal sealed class ConfigHolder
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ConfigHolder"/> class.
    /// </summary>
    public ConfigHolder()
    {
    }
}
