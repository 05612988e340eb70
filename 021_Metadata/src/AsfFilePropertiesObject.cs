/*
 * Holds the fields of one ASF file properties object and fills them from a binary reader.
 * ReadFields is the only code shown that sets them, reading each value in a fixed sequence through
 * the private setters. The public getters hand the stored values back, and before ReadFields runs
 * they hold their defaults. ObjectGuid reports the static identifier by which this object type is
 * recognised.
 */
using System;

internal sealed class AsfFilePropertiesObject : AsfObjectBase
{
    private System.Guid fileId;

    private ulong fileSize;

    private System.DateTime creationDate;

    private ulong playDuration;

    private ulong sendDuration;

    private ulong preroll;

    private ulong bufferSize;

    private GalnoRas.Metadata.Formats.Video.AsfFilePropertyFlags flags;

    private uint maxPacketSize;

    private uint minPacketSize;

    private uint maxBitrate;

    /// <summary>
    /// Built once from a string table entry when the type is initialised; the Guid constructor
    /// throws if that text is not a valid GUID.
    /// </summary>
    public static readonly System.Guid ObjectId = new System.Guid(StringTable.GetTagName(-510351655));

    /// <summary>
    /// 1601-01-01 UTC is the epoch of Windows FILETIME values, and the creation timestamp is read
    /// relative to it.
    /// </summary>
    private static readonly System.DateTime FileTimeEpoch = new System.DateTime(1601, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);

    public override System.Guid ObjectGuid()
    {
        return ObjectId;
    }

    public System.Guid FileId()
    {
        return fileId;
    }

    private void SetFileId(System.Guid value)
    {
        fileId = value;
    }

    public ulong FileSize()
    {
        return fileSize;
    }

    private void SetFileSize(ulong value)
    {
        fileSize = value;
    }

    public System.DateTime CreationDate()
    {
        return creationDate;
    }

    private void SetCreationDate(System.DateTime value)
    {
        creationDate = value;
    }

    public ulong PlayDuration()
    {
        return playDuration;
    }

    private void SetPlayDuration(ulong value)
    {
        playDuration = value;
    }

    public ulong SendDuration()
    {
        return sendDuration;
    }

    private void SetSendDuration(ulong value)
    {
        sendDuration = value;
    }

    public ulong Preroll()
    {
        return preroll;
    }

    private void SetPreroll(ulong value)
    {
        preroll = value;
    }

    public ulong BufferSize()
    {
        return bufferSize;
    }

    private void SetBufferSize(ulong value)
    {
        bufferSize = value;
    }

    public GalnoRas.Metadata.Formats.Video.AsfFilePropertyFlags FilePropertyFlags()
    {
        return flags;
    }

    private void SetFilePropertyFlags(GalnoRas.Metadata.Formats.Video.AsfFilePropertyFlags value)
    {
        flags = value;
    }

    public uint MaxPacketSize()
    {
        return maxPacketSize;
    }

    private void SetMaxPacketSize(uint value)
    {
        maxPacketSize = value;
    }

    public uint MinPacketSize()
    {
        return minPacketSize;
    }

    private void SetMinPacketSize(uint value)
    {
        minPacketSize = value;
    }

    public uint MaxBitrate()
    {
        return maxBitrate;
    }

    private void SetMaxBitrate(uint value)
    {
        maxBitrate = value;
    }

    /// <summary>
    /// Reads from the reader's current position, so the caller must already have placed the reader
    /// at this object's fields. The calls follow the field sequence, and moving one would shift
    /// every later value onto the wrong bytes.
    /// </summary>
    protected override void ReadFields(BinaryStreamReader reader)
    {
        SetFileId(reader.ReadGuid());
        SetFileSize(reader.ReadUInt64());
        SetCreationDate(reader.ReadTimestamp(FileTimeEpoch));
        SetPlayDuration(reader.ReadUInt64());
        SetSendDuration(reader.ReadUInt64());
        SetPreroll(reader.ReadUInt64());
        SetBufferSize(reader.ReadUInt64());
        // The raw 32-bit value is cast without checks, so bits with no named flag are kept as they
        // are.
        SetFilePropertyFlags((GalnoRas.Metadata.Formats.Video.AsfFilePropertyFlags)reader.ReadUInt32());
        SetMaxPacketSize(reader.ReadUInt32());
        SetMinPacketSize(reader.ReadUInt32());
        SetMaxBitrate(reader.ReadUInt32());
    }
}
