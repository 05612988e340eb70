/// <summary>
/// Css unknown implementation
/// </summary>
internal sealed class UnsupportedValueSerializer : DocumentNode
{
    /// <summary>
    /// Initializes a new instance of the <see cref="UnsupportedValueSerializer"/> class.
    /// </summary>
    public UnsupportedValueSerializer()
        : base()
    {
    }
}
