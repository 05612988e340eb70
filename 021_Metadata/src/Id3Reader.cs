/*
 * Reads, removes and writes an ID3v2 tag that sits at offset 0 of the active stream. ReadHeader
 * checks for the tag, accepts only major versions 3 and 4, decodes the flags and synchsafe size,
 * and returns the version bytes, the flags and the total byte count; ReadTag and RemoveTag both
 * start from it. WriteTag validates the tag, removes any existing one, then inserts a newly built
 * header and frame block at offset 0.
 */
using System.IO;
using System.Collections.Generic;

internal class Id3Reader : MetadataBase, ITagReader, IId3TagHandler, IBlockSource {
    private static readonly System.Text.Encoding encoding = new
    System.Text.UTF8Encoding();

    protected readonly Lyrics3Detector Reader;
    private readonly FrameReaderBase frameReader;
    private readonly ITagValidator validator;

    internal Id3Reader(Stream stream)
        : base(GalnoRas.Metadata.Common.MetadataType.ID3V2, stream, encoding) {
        Reader = new Lyrics3Detector(GetConverter());
        frameReader = new Id3v2FrameReader(GetConverter());
        validator = new ID3V2MetadataExtractor();
    }

    public bool HasTag() {
        return Reader.Detect(ActiveStream());
    }

    public ValidationResult Serialize(GalnoRas.Metadata.Formats.Audio.ID3Tag tag) {
        return WriteTag((GalnoRas.Metadata.Formats.Audio.ID3V2Tag)tag);
    }

    public BinaryPair ReadHeader() {
        if (HasTag() == false)
            return null;

        // The version bytes are read from wherever detection left the stream, so this must follow
        // HasTag with no repositioning in between.
        byte[] array = GetConverter().ReadBytes(ActiveStream(), 2);

        int majorVersion = array[0];
        CheckVersion(majorVersion);
        int num = ActiveStream().ReadByte();

        bool isUnsynchronisation = GetConverter().IsBitSet(num, 8);
        bool hasExtHeader = GetConverter().IsBitSet(num, 7);
        bool isExperimental = GetConverter().IsBitSet(num, 6);
        bool hasFooter = majorVersion == 4 &&
        GetConverter().IsBitSet(num, 5);

        int size = SynchSafe.Decode(GetConverter().ReadBytes(ActiveStream(), 4));

        if (hasExtHeader) {
            // A version 4 extended header size counts its own four bytes, which were just read, so
            // four come off before the rest is skipped.
            int extHeaderSize = SynchSafe.Decode(GetConverter().ReadBytes(ActiveStream(), 4));
            if (majorVersion == 4)
                extHeaderSize -= 4;
            ActiveStream().Position += extHeaderSize;
        }

        // Adds the 10-byte header to the body size, plus 10 more for a footer: a body of 1000
        // gives 1010, or 1020 with a footer.
        int length = size + 10;

        if (hasFooter)
            length += 10;

        CodecInfo headerInfo = new CodecInfo();
        headerInfo.IsExperimental = isExperimental;
        headerInfo.HasExtendedHeader = hasExtHeader;
        headerInfo.IsUnsynchronized = isUnsynchronisation;
        headerInfo.HasFooter = hasFooter;
        return new BinaryPair(array, headerInfo, length);
    }

    public GalnoRas.Metadata.Formats.Audio.ID3Tag ReadTag() {
        BinaryPair header = ReadHeader();
        if (header == null)
            return null;

        var frames = new List<GalnoRas.Metadata.Formats.Audio.ID3V2TagFrame>();

        Stream stream;
        // With the tag at offset 0, this count less any footer is also the end position of the
        // frame loop.
        long length = header.GetCount();
        if (header.GetCodec().HasFooter)
            length -= 10;

        // Only version 3 tags flagged as unsynchronised are decoded as a whole. The rest of the
        // tag, capped at the stream end, is read, unsynchronisation is undone, and frames are then
        // read from that buffer from position 0 up to its new length.
        if (header.GetPayload()[0] == 3 && header.GetCodec().IsUnsynchronized) {
            long available = System.Math.Min(length, ActiveStream().Length) - ActiveStream().Position;
            var bytes = new byte[available > 0 ? available : 0];
            ActiveStream().Read(bytes, 0, bytes.Length);

            stream = new MemoryStream(SynchSafe.RemoveUnsynchronization(bytes));
            length = stream.Length;
        }
        else {
            stream = ActiveStream();
        }

        while (stream.Position < length) {
            GalnoRas.Metadata.Formats.Audio.ID3V2TagFrame
            frame = frameReader.ReadFrame(stream, header);
            // A null frame ends the loop, leaving any remaining bytes inside the tag length
            // unread.
            if (frame == null)
                break;
            frames.Add(frame);
        }

        if (!ReferenceEquals(stream, ActiveStream()))
            stream.Dispose();

        return new GalnoRas.Metadata.Formats.Audio.ID3V2Tag(header,
        frames.ToArray());
    }

    public override void RemoveTag() {
        BinaryPair headerFrame = ReadHeader();
        if (headerFrame == null)
            return;

        GetConverter().RemoveBytes(ActiveStream(), 0L, headerFrame.GetCount());
    }

    public ValidationResult WriteTag(GalnoRas.Metadata.Formats.Audio.ID3V2Tag tag) {
        ArgumentGuard.ThrowIfNull(tag, nameof(tag));

        var headerFrame = tag.GetStore();
        var chapterFrames = tag.ToList();

        CheckVersion(headerFrame.GetPayload()[0]);

        // An invalid tag comes back without the stream being touched. Past this point the old tag
        // is removed even when the new one has no frames, and in that case nothing is written.
        var prohibitedFrames = validator.Validate(tag);
        if (prohibitedFrames.GetIsValid() == false)
            return prohibitedFrames;

        if (HasTag())
            RemoveTag();

        if (chapterFrames.Count == 0)
            return ValidationResult.Empty();

        var stream = new MemoryStream();

        try {
            // Writes the identifier, the version bytes, the flags, the synchsafe size of the frame
            // bytes alone, then the frames, and inserts the whole block at offset 0 of the active
            // stream.
            GetConverter().WriteBytes(stream, TagMarker.Identifier);
            GetConverter().WriteBytes(stream, headerFrame.GetPayload());

            byte headerByte = BuildFlags(headerFrame.GetCodec());
            stream.WriteByte(headerByte);

            var bytes = new List<byte>();

            var converter = new FrameWriter(GetConverter(), headerFrame);

            foreach (GalnoRas.Metadata.Formats.Audio.ID3V2TagFrame frame
            in chapterFrames)
                {
                    var buffer = converter.ToBytes(frame);
                    bytes.AddRange(buffer);
                }

            {
                var sizeBytes = SynchSafe.Encode(bytes.Count);

                GetConverter().WriteBytes(stream, sizeBytes);
                GetConverter().WriteBytes(stream, bytes.ToArray());
                GetConverter().InsertBytes(ActiveStream(), 0L, stream.ToArray());
            }

            return prohibitedFrames;
        }
        finally {
            stream?.Dispose();
        }
    }

    private byte BuildFlags(CodecInfo headerInfo) {
        // Keeps only the experimental flag, 0x20 in the ID3v2 flags byte, so a written tag never
        // claims unsynchronisation, an extended header or a footer.
        byte b = 0;
        if (headerInfo.IsExperimental)
            b |= 32;

        return b;
    }

    private void CheckVersion(int position) {
        if (position < 3 || position > 4)
            throw new GalnoRas.Metadata.Exceptions.GalnoRasMetadataException(string.Format(StringTable.GetTagName(-510280768), position));
    }
}
