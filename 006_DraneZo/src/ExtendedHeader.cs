/// <summary>
/// Holds a glyph count and a set of limit values, laid out as a fixed-point version followed by
/// fourteen unsigned 16-bit values in the field order of the TrueType maximum profile table. The
/// constructor seeds defaults, Load overwrites every field from the reader at this block's
/// position, and ReadChunk writes the same fields back when the block is streamed; otherwise it
/// hands off to the base. Load and ReadChunk walk the fields in exactly the same order, so adding,
/// removing or moving a field means changing both methods together.
/// </summary>
internal sealed class ExtendedHeader : DataBlock2 {
    private ushort maxCompositeContours;
    private ushort maxComponentDepth;
    private ushort maxCompositePoints;
    private ushort maxContours;
    private ushort maxPoints;
    private ushort maxZones;
    private float version;
    private ushort numGlyphs;
    private ushort maxTwilightPoints;
    private ushort maxStorage;
    private ushort maxFunctionDefs;
    private ushort maxInstructionDefs;
    private ushort maxStackElements;
    private ushort maxSizeOfInstructions;
    private ushort maxComponentElements;
    /// <summary>
    /// Seeds every field except numGlyphs, so a block that is never loaded still has a value to
    /// write for each limit; numGlyphs stays 0 until SetNumGlyphs or Load sets it.
    /// </summary>
    internal ExtendedHeader(DocumentLoader7 loader) : base(loader) {
        version = 1f;
        maxZones = 2;
        maxContours = 1024;
        maxPoints = 4096;
        SetMaxFunctionDefs(255);
        SetMaxInstructionDefs(255);
        SetMaxSizeOfInstructions(8192);
        SetMaxTwilightPoints(16);
        SetMaxStackElements(4096);
        SetMaxStorage(255);
        maxCompositePoints = 255;
        maxCompositeContours = 255;
        SetMaxComponentElements(255);
        maxComponentDepth = 30;
    }
    internal float GetVersion() {
        return version;
    }
    internal ushort GetNumGlyphs() {
        return numGlyphs;
    }
    internal void SetNumGlyphs(ushort value) {
        numGlyphs = value;
    }
    internal ushort GetMaxPoints() {
        return maxPoints;
    }
    internal ushort GetMaxContours() {
        return maxContours;
    }
    internal ushort GetMaxCompositePoints() {
        return maxCompositePoints;
    }
    internal ushort GetMaxCompositeContours() {
        return maxCompositeContours;
    }
    internal ushort GetMaxZones() {
        return maxZones;
    }
    internal ushort GetMaxTwilightPoints() {
        return maxTwilightPoints;
    }
    internal void SetMaxTwilightPoints(ushort value) {
        maxTwilightPoints = value;
    }
    internal ushort GetMaxStorage() {
        return maxStorage;
    }
    internal void SetMaxStorage(ushort value) {
        maxStorage = value;
    }
    internal ushort GetMaxFunctionDefs() {
        return maxFunctionDefs;
    }
    internal void SetMaxFunctionDefs(ushort value) {
        maxFunctionDefs = value;
    }
    internal ushort GetMaxInstructionDefs() {
        return maxInstructionDefs;
    }
    internal void SetMaxInstructionDefs(ushort value) {
        maxInstructionDefs = value;
    }
    internal ushort GetMaxStackElements() {
        return maxStackElements;
    }
    internal void SetMaxStackElements(ushort value) {
        maxStackElements = value;
    }
    internal ushort GetMaxSizeOfInstructions() {
        return maxSizeOfInstructions;
    }
    internal void SetMaxSizeOfInstructions(ushort value) {
        maxSizeOfInstructions = value;
    }
    internal ushort GetMaxComponentElements() {
        return maxComponentElements;
    }
    internal void SetMaxComponentElements(ushort value) {
        maxComponentElements = value;
    }
    internal ushort GetMaxComponentDepth() {
        return maxComponentDepth;
    }
    internal override void Load(BinaryStreamReader reader) {
        // Moves the reader to this block's start so the reads below do not depend on where any
        // earlier read left the stream.
        reader.SeekTo(GetPosition());
        // The version comes back as a float and ReadChunk writes it again with WriteFixed, so a
        // load-then-write round trip relies on those two using the same fixed-point encoding.
        version = reader.ReadFixedPoint();
        SetNumGlyphs(reader.ReadUInt16());
        maxPoints = reader.ReadUInt16();
        maxContours = reader.ReadUInt16();
        maxCompositePoints = reader.ReadUInt16();
        maxCompositeContours = reader.ReadUInt16();
        maxZones = reader.ReadUInt16();
        SetMaxTwilightPoints(reader.ReadUInt16());
        SetMaxStorage(reader.ReadUInt16());
        SetMaxFunctionDefs(reader.ReadUInt16());
        SetMaxInstructionDefs(reader.ReadUInt16());
        SetMaxStackElements(reader.ReadUInt16());
        SetMaxSizeOfInstructions(reader.ReadUInt16());
        SetMaxComponentElements(reader.ReadUInt16());
        maxComponentDepth = reader.ReadUInt16();
        base.Load(reader);
    }
    internal override void ReadChunk(out byte[] data, out uint checksum, out uint length) {
        // A streamed block is rebuilt from the current field values, so changes made through the
        // setters appear in the output; a block that is not streamed is supplied by the base.
        if (IsStreamed()) {
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream()) {
                BinaryPrimitiveWriter writer = new BinaryPrimitiveWriter(stream);
                writer.WriteFixed(version);
                writer.WriteUInt16(GetNumGlyphs());
                writer.WriteUInt16(maxPoints);
                writer.WriteUInt16(maxContours);
                writer.WriteUInt16(maxCompositePoints);
                writer.WriteUInt16(maxCompositeContours);
                writer.WriteUInt16(maxZones);
                writer.WriteUInt16(GetMaxTwilightPoints());
                writer.WriteUInt16(GetMaxStorage());
                writer.WriteUInt16(GetMaxFunctionDefs());
                writer.WriteUInt16(GetMaxInstructionDefs());
                writer.WriteUInt16(GetMaxStackElements());
                writer.WriteUInt16(GetMaxSizeOfInstructions());
                writer.WriteUInt16(GetMaxComponentElements());
                writer.WriteUInt16(maxComponentDepth);
                // PadAndChecksum fills data, checksum and length from what the writer put into the
                // memory stream; returning from inside the using block still disposes the stream.
                PadAndChecksum(writer, stream, out data, out checksum, out length);
                return;
            }
        }
        base.ReadChunk(out data, out checksum, out length);
    }
}
