/// <summary>
/// The DisplayNameProvider4.
/// </summary>
internal sealed class DisplayNameProvider4 : SerializerFactory
{
    /// <summary>
    /// Get the name of the element node.
    /// </summary>
    /// <returns>The name.</returns>
    public override string GetDisplayName()
    {
        // Returns the fixed display name for this serializer.
        return StringDecoder2.GetString(1579334547);
    }
}
