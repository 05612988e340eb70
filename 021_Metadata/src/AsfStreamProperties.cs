using System;
using System.Collections.Generic;
using GalnoRas.Metadata.Formats.Video;

/// <summary>
/// ASF stream properties structure, 4.11 Stream Object (mandatory).
/// </summary>
internal sealed class AsfStreamProperties : AsfObjectBase
{
    /// <summary>
    /// Gets stream type, 4.11 Stream Object (mandatory).
    /// </summary>
    /// <value>
    /// Stream type.
    /// </value>
    public AsfStreamType StreamType { get; private set; }

    /// <summary>
    /// Gets error correction type GUID value.
    /// </summary>
    /// <value>
    /// Error correction type GUID.
    /// </value>
    public Guid CorrelationId { get; private set; }

    /// <summary>
    /// Gets value of the time offset of the stream in the presentation.
    /// </summary>
    /// <value>
    /// Time offset of the stream in the presentation.
    /// </value>
    public ulong TimeOffset { get; private set; }

    /// <summary>
    /// Gets type-specific data length.
    /// </summary>
    /// <value>
    /// Type-specific data length.
    /// </value>
    public uint DataSize { get; private set; }

    /// <summary>
    /// Gets error correction data length.
    /// </summary>
    /// <value>
    /// Error correction data length.
    /// </value>
    public uint Flags { get; private set; }

    /// <summary>
    /// Gets the flags field contains the following information:
    /// 0x0007 – ID of the stream. This word is a unique identification among the streams in a file.Valid stream number values are from 1 to 127.
    /// 0x7F00 – Reserved.
    /// 0x8000 – The flag is set to 1 if the stream(and its type-specific data) contains critical data and so must be understood by the client. The flag is set to 0 if the stream (and its type-specific data) contains non-critical data that may be ignored by the client.
    /// </summary>
    /// <value>
    /// Stream flags.
    /// </value>
    public ushort ErrorCorrection { get; private set; }

    /// <summary>
    /// Gets type-specific data, 4.11 Stream Object (mandatory).
    /// </summary>
    /// <value>
    /// Type-specific data.
    /// </value>
    public AsfStreamPropertiesBase Extension { get; private set; }

    /// <summary>
    /// Gets error correction data, 4.11 Stream Object (mandatory).
    /// </summary>
    /// <value>
    /// Error correction data.
    /// </value>
    public byte[] Payload { get; private set; }

    /// <summary>
    /// Stream properties object GUID, 3.2 Header Object (mandatory).
    /// </summary>
    public readonly static System.Guid StreamObjectId = new System.Guid("B7DC0791-A9B7-11CF-8EE6-00C00C205365");

    private static readonly Dictionary<Guid, AsfStreamType> AsfStreamTypes = new Dictionary<Guid, AsfStreamType>
    {
        {new Guid("F8699E40-5B4D-11CF-A8FD-00805F5C442B"), AsfStreamType.Audio},
        {new Guid("BC19EFC0-5B4D-11CF-A8FD-00805F5C442B"), AsfStreamType.Video},
        {new Guid("59DACFC0-59E6-11D0-A3AC-00A0C90348F6"), AsfStreamType.Command},
        {new Guid("B61BE100-5B4E-11CF-A8FD-00805F5C442B"), AsfStreamType.JfifMotionJpeg},
        {new Guid("35907DE0-E415-11CF-A917-00805F5C442B"), AsfStreamType.Degradable},
        {new Guid("91BD222C-F21C-497A-8B6D-5AA86BFC0185"), AsfStreamType.FileTransfer},
        {new Guid("3AFB65E2-47EF-40F2-AC2C-70A90D71D343"), AsfStreamType.Binary},
        {new Guid("776257D4-C627-41CB-8F81-7AC7FF1C40CC"), AsfStreamType.WebStream},
        {new Guid("7C4346A9-EFE0-4BFC-B229-393EDE415C85"), AsfStreamType.RTPStreamd}
    };

    /// <summary>
    /// Stream properties object GUID
    /// </summary>
    public override System.Guid ObjectId
    {
        get { return StreamObjectId; }
    }

    protected override void ReadFrom(BinaryStreamReader stream)
    {
        Guid streamTypeGuid = stream.ReadGuid();
        AsfStreamType streamType = AsfStreamType.Undefined;
        if (AsfStreamTypes.ContainsKey(streamTypeGuid))
        {
            streamType = AsfStreamTypes[streamTypeGuid];
        }

        this.StreamType = streamType;

        this.CorrelationId = stream.ReadGuid();
        this.TimeOffset = stream.ReadUInt64();
        this.DataSize = stream.ReadUInt32();
        this.Flags = stream.ReadUInt32();
        this.ErrorCorrection = stream.ReadUInt16();
        stream.SkipBytes(4);

        switch (streamType)
        {
            case AsfStreamType.Audio:
                {
                    this.Extension = AsfAudioStreamProperties.Read(stream);
                    break;
                }

            case AsfStreamType.Video:
                {
                    this.Extension = VideoInfo.Read(stream);
                    break;
                }

            default:
                {
                    var rawErrorCorrectioData = new AsfStreamEntry(streamType);
                    rawErrorCorrectioData.Payload = stream.ReadBytes(this.DataSize);
                    this.Extension = rawErrorCorrectioData;

                    break;
                }
        }

        this.Payload = stream.ReadBytes(this.Flags);
    }
}
