/*
 * Reads one ID3v2 frame from a stream: a 4-byte id, a 4-byte size, 2 flag bytes, then the payload.
 * The payload is cleaned up as the flags require and passed to a frame factory to build a typed
 * frame. A null result means the first id byte was zero or the size could not fit in the stream.
 */
using System;
using System.IO;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Audio;

/// <summary>
///  Reads ID3v2 tag frames.
/// </summary>
internal sealed class Id3v2FrameReader : FrameReaderBase
{
    private readonly BinaryStreamCodec _provider;

    /// <summary>
    /// When false, ReadFrame throws NotSupportedException from GetFrame after the frame bytes have
    /// already been consumed.
    /// </summary>
    internal bool Enabled = true;

    public Id3v2FrameReader(BinaryStreamCodec provider)
    {
        ArgumentGuard.ThrowIfNull(provider, StringTable.GetTagName(-510280985));
        this._provider = provider;
    }

    #region Public Methods

    /// <summary>
    /// Reads a frame from the provided stream.
    /// </summary>
    /// <param name="stream">The stream.</param>
    /// <param name="header">The header.</param>
    /// <returns>
    /// The frame
    /// </returns>
    public ID3V2TagFrame ReadFrame(Stream stream, BinaryPair header)
    {
        ArgumentGuard.ThrowIfNull(stream, StringTable.GetTagName(-510266599));
        byte[] idBytes = this._provider.ReadBytes(stream, 4);
        if (idBytes[0] == 0)
        {
            return null;
        }

        string id = this._provider.DecodeString(idBytes);
        byte[] sizeBytes = this._provider.ReadBytes(stream, 4);
        // A header payload whose first byte is 4 selects synchsafe decoding; any other value reads
        // the size as a plain 32-bit integer.
        int size = header.GetPayload()[0] == 4 ? SynchSafe.Decode(sizeBytes) : this._provider.ReadInt32Copy(sizeBytes);
        ID3V2TagFrameFlags flags = new ID3V2TagFrameFlags(this._provider.ReadBytes(stream, 2), header.GetPayload()[0], this._provider);
        // On a non-seekable stream only a negative size is rejected here.
        if (size < 0 || (stream.CanSeek && size > stream.Length - stream.Position))
        {
            return null;
        }

        byte[] dataBytes = this._provider.ReadBytes(stream, size);

        if (flags.Unsynchronisation)
        {
            dataBytes = SynchSafe.RemoveUnsynchronization(dataBytes);
        }

        // Counts the extra bytes at the start of the payload: grouping 1, compression or length
        // indicator 4, encryption 1. For example, grouping plus encryption on 10 bytes leaves 8.
        int leftBytes = 0;
        if (flags.GroupingIdentity)
        {
            leftBytes++;
        }

        if (flags.Compression || flags.DataLengthIndicator)
        {
            leftBytes = leftBytes + 4;
        }

        if (flags.Encryption)
        {
            leftBytes++;
        }

        if (leftBytes > 0)
        {
            // A prefix longer than the payload yields an empty array.
            dataBytes = leftBytes <= dataBytes.Length
                ? this.SubArray(dataBytes, leftBytes, dataBytes.Length - leftBytes)
                : new byte[0];
        }

        ID3V2TagFrame frame = this.GetFrame(id, dataBytes);
        frame.SetId(id);
        frame.SetData(dataBytes);
        frame.SetFlags(flags);
        return frame;
    }

    #endregion
    /// <summary>
    /// An id with no registered handler yields a plain ID3V2TagFrame.
    /// </summary>
    private ID3V2TagFrame GetFrame(string id, byte[] content)
    {
        if (this.Enabled)
        {
            FrameBase handler = ((FrameFactory)(new DefaultFrameFactory(this._provider))).Resolve(id, content);
            return handler == null ? new ID3V2TagFrame() : handler.Read();
        }

        throw new NotSupportedException();
    }
    private byte[] SubArray(byte[] bytes, int offset, int length)
    {
        byte[] subBytes = new byte[length];
        Array.Copy(bytes, offset, subBytes, 0, length);
        return subBytes;
    }
}
