/// <summary>
/// Render writes one entry for this node. It sets the writer's encryptor from FindNode and writes
/// the node. It then writes six name/string pairs and two name/date pairs taken from the host's
/// RecordMetadata2, using StringDecoder2 keys, and closes with WriteEndArray and WriteEnd in that
/// order.
/// </summary>
internal sealed class MetadataWriter2 : ItemBase
{
    public override void Render(StreamTableWriter writer)
    {
        writer.SetEncryptor(FindNode());
        writer.WriteNode(this);
        writer.WriteBeginEntry();
        RecordMetadata2 metadata = layoutHost.cbvl();
        writer.WriteNameString(StringDecoder2.GetString(1580248683), metadata.GetArtist());
        writer.WriteNameString(StringDecoder2.GetString(1580248702), metadata.GetGenre());
        writer.WriteNameString(StringDecoder2.GetString(1580248588), metadata.GetAlbum());
        writer.WriteNameString(StringDecoder2.GetString(1580248605), metadata.GetPublisher());
        writer.WriteNameString(StringDecoder2.GetString(1580248621), metadata.GetComposer());
        writer.WriteNameString(StringDecoder2.GetString(1580248610), metadata.GetTitle());
        writer.WriteNameDate(StringDecoder2.GetString(1580248626), metadata.GetUpdatedAt());
        writer.WriteNameDate(StringDecoder2.GetString(1580248798), metadata.GetPublishedAt());
        writer.WriteEndArray();
        writer.WriteEnd();
    }
}
