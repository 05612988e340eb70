/*
 * Holds the stream behind an XMP packet block of a container. When the block does not own its
 * data, LoadFrom seeks past the data, keeps a clone of the container's source stream with its
 * length cached, and marks the owner as having external data. When it owns its data, Serialize
 * writes a ByteArrayStream2 source's bytes through FontWriter3; otherwise the base serializer
 * runs.
 */
using System.IO;

internal sealed class StreamedXmpPacket : DataBlock7 {
    private StreamSource2 _source;

    public static string GetPacketName() {
        return StringDecoder2.GetString(1580469779);
    }

    /// <summary>
    /// Load runs first so a lazily read block has _source set before it is returned.
    /// </summary>
    public StreamSource2 GetPacket() {
        Load();
        return _source;
    }

    internal void SetPacket(StreamSource2 source) {
        _source = source;
    }

    internal override void ReadHeader(BigEndianReader reader) {
        base.ReadHeader(reader);
    }

    internal override void LoadFrom(BigEndianReader reader) {
        base.LoadFrom(reader);
        if (!GetOwnsSource()) {
            reader.Seek(GetLength());
            _source = (StreamSource2)GetContainer().GetSourceStream().Clone();
            _source.SetCachedLength(GetLength());
            GetContainer().GetOwner().SetHasExternalData(true);
        }
    }

    internal override void Serialize(out byte[] data, out uint offset, out uint length) {
        if (GetOwnsSource()) {
            using (MemoryStream stream = new MemoryStream()) {
                using (FontWriter3 writer = new FontWriter3(stream, true)) {
                    if (_source is ByteArrayStream2) {
                        writer.WriteBytes(((ByteArrayStream2)_source).GetBytes());
                    }
                    FinishWrite(writer, stream, out data, out offset, out length);
                    return;
                }
            }
        }
        base.Serialize(out data, out offset, out length);
    }
}
