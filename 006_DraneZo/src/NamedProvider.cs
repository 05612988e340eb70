using System.Text;

/// <summary>
/// Supplies a fixed type id for this provider kind.
/// </summary>
internal sealed class NamedProvider : ChannelMode2
{
    /// The unique type id.
    public override string GetTypeId()
    {
        return StringDecoder2.GetString(1580205839);
    }
}
