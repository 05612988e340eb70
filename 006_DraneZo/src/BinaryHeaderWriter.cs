/*
 * Rewinds a stream to its start, wraps it in a BinaryWriter and defines a fixed header layout as
 * static byte offsets. Each offset is the one before it plus the size of the field it follows.
 * Most fields take four bytes; the field at TimestampOffset and the field at ExtraOffset take
 * twelve.
 */
using System;
using System.IO;

internal sealed class BinaryHeaderWriter {
    readonly BinaryWriter binaryWriter;
    public BinaryHeaderWriter(System.IO.Stream stream) {
        // Writing starts at the first header byte, so the stream must be seekable; setting
        // Position on a stream that cannot seek throws NotSupportedException.
        stream.Position = 0;
        this.binaryWriter = new BinaryWriter(stream);
    }

    static internal readonly Int32 SignatureOffset = 0;
    /// <summary>
    /// Static initializers run in textual order, so each offset can read the previous one; moving a
    /// line above the field it reads would make it see zero.
    /// </summary>
    static internal readonly Int32 VersionOffset = SignatureOffset + sizeof(Int32);
    static internal readonly Int32 FlagsOffset = VersionOffset + sizeof(Int32);
    static internal readonly Int32 CountOffset = FlagsOffset + sizeof(Int32);
    static internal readonly Int32 LengthOffset = CountOffset + sizeof(Int32);
    static internal readonly Int32 ChecksumOffset = LengthOffset + sizeof(Int32);
    static internal readonly Int32 TimestampOffset = ChecksumOffset + sizeof(Int32);
    /// <summary>
    /// Traced: Signature 0, Version 4, Flags 8, Count 12, Length 16, Checksum 20, Timestamp 24,
    /// Name 36.
    /// </summary>
    static internal readonly Int32 NameOffset = TimestampOffset + 12;
    static internal readonly Int32 WidthOffset = NameOffset + sizeof(Int32);
    static internal readonly Int32 HeightOffset = WidthOffset + sizeof(Int32);
    static internal readonly Int32 DepthOffset = HeightOffset + sizeof(Int32);
    static internal readonly Int32 PitchOffset = DepthOffset + sizeof(Int32);
    static internal readonly Int32 XOffset = PitchOffset + sizeof(Int32);
    static internal readonly Int32 YOffset = XOffset + sizeof(Int32);
    static internal readonly Int32 ZOffset = YOffset + sizeof(Int32);
    static internal readonly Int32 ExtraOffset = ZOffset + sizeof(Int32);
    /// <summary>
    /// Continuing: Width 40, Height 44, Depth 48, Pitch 52, X 56, Y 60, Z 64, Extra 68, Padding 80.
    /// </summary>
    static internal readonly Int32 PaddingOffset = ExtraOffset + 12;
    /// <summary>
    /// Evaluates to 84, the total header size in bytes.
    /// </summary>
    static internal readonly Int32 EndOffset = PaddingOffset + sizeof(Int32);
}
