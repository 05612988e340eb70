/// <summary>
/// Reads TrueType-style glyph outlines: Load walks glyph indices from 0 up to the font's glyph
/// count, gives each a renderer scaled by units per em, and stores it by index. ReadGlyph seeks to
/// the glyph through the location table, peeks its signed contour count and dispatches to the
/// simple reader, which adds points to the renderer, or to the composite reader, which recurses
/// into each component glyph with the same renderer. glyphPath holds the indices on the current
/// recursion chain, so a cycle of components raises an error. When streamed, ReadChunk concatenates
/// the chunks list.
/// </summary>
internal sealed class GlyphTable4 : DataBlock2 {
    private readonly System.Collections.Generic.List<byte[]> chunks = new System.Collections.Generic.List<byte[]>();
    private readonly System.Collections.Generic.IDictionary<int, ScaledPathRenderer> outlines = new System.Collections.Generic.Dictionary<int, ScaledPathRenderer>();
    private readonly System.Collections.Generic.HashSet<int> glyphPath = new System.Collections.Generic.HashSet<int>();
    internal GlyphTable4(DocumentLoader7 loader) : base(loader) {
    }
    internal GlyphTable4(DocumentLoader7 loader, uint tag, uint offset, uint length) : base(loader, tag, offset, length) {
    }
    /// <summary>
    /// Valid indices run from 0 to GlyphCount - 1; a negative index is rejected before the count is
    /// looked up.
    /// </summary>
    public bool HasGlyph(int index) {
        if (index < 0) {
            return false;
        }
        return index < GetSource().GetContext().GetFontInfo().GlyphCount;
    }
    /// <summary>
    /// When streamed, location-table offsets are used as they are; otherwise they are measured from
    /// this block's position.
    /// </summary>
    private uint GetDataOffset() {
        if (IsStreamed()) {
            return 0u;
        }
        return GetPosition();
    }
    internal override void Load(BinaryStreamReader reader) {
        reader.SeekTo(GetPosition());
        int index = 0;
        while (index < GetSource().GetContext().GetFontInfo().GlyphCount) {
            ScaledPathRenderer renderer = new ScaledPathRenderer(GetSource().GetContext().GetHeader().UnitsPerEm);
            ReadGlyph(index, renderer);
            // Each index is added exactly once by this loop, so Dictionary.Add never meets a
            // duplicate key here.
            outlines.Add(index, renderer);
            index++;
        }
    }
    private void ReadGlyph(int index, ScaledPathRenderer renderer) {
        if (!HasGlyph(index)) {
            throw new System.IO.InvalidDataException("Glyph index out of range: " + index.ToString());
        }
        // Add fails when the index is already on the current chain: glyph 5 with component 7 whose
        // component is 5 throws at the second 5.
        if (!glyphPath.Add(index)) {
            throw new System.IO.InvalidDataException("Composite glyph refers to itself: " + index.ToString());
        }
        try {
            // A glyph's position is this table's data offset plus its offset in the location table.
            GetSource().Reader.GetBaseStream().Position = (long)(GetDataOffset() + GetSource().GetContext().GetLocationTable().GetEntries().GetOffset(index));
            // The contour count is read only to pick a reader; stepping back two bytes lets both
            // readers start at the glyph header.
            short contourCount = GetSource().Reader.ReadInt16();
            GetSource().Reader.GetBaseStream().Position -= 2L;
            if (contourCount < 0) {
                ReadCompositeGlyph(renderer);
                return;
            }
            ReadSimpleGlyph(renderer);
        } finally {
            glyphPath.Remove(index);
        }
    }
    private void ReadCompositeGlyph(ScaledPathRenderer renderer) {
        // Skips the five 16-bit header values: the contour count and the four bounding-box values.
        GetReader().ReadInt16();
        GetReader().ReadInt16();
        GetReader().ReadInt16();
        GetReader().ReadInt16();
        GetReader().ReadInt16();
        CompositeGlyphFlags flags;
        do {
            flags = (CompositeGlyphFlags)GetReader().ReadUInt16();
            int glyphIndex = GetReader().ReadUInt16();
            // Argument size depends on the flag: two 16-bit values or two bytes. These arguments
            // and the scale values below are read only to advance the stream; none of them reach
            // the renderer.
            if ((flags & CompositeGlyphFlags.ArgumentsAreWords) != 0) {
                GetReader().ReadUInt16();
                GetReader().ReadUInt16();
            } else {
                GetReader().ReadByte();
                GetReader().ReadByte();
            }
            // The checks are exclusive in this order, so only one of the three layouts is read,
            // taking 1, 2 or 4 values.
            if ((flags & CompositeGlyphFlags.HasScale) != 0) {
                ReadF2Dot14();
            } else if ((flags & CompositeGlyphFlags.HasXAndYScale) != 0) {
                ReadF2Dot14();
                ReadF2Dot14();
            } else if ((flags & CompositeGlyphFlags.HasTwoByTwo) != 0) {
                ReadF2Dot14();
                ReadF2Dot14();
                ReadF2Dot14();
                ReadF2Dot14();
            }
            // ReadGlyph seeks away to the component glyph, so the position after this component
            // record is saved and restored for the loop to read the next record.
            long position = GetReader().GetBaseStream().Position;
            ReadGlyph(glyphIndex, renderer);
            GetReader().GetBaseStream().Position = position;
        } while ((flags & CompositeGlyphFlags.MoreComponents) != 0);
        // After the loop, flags holds the last component's flags; only that record decides whether
        // trailing instructions are skipped.
        if ((flags & CompositeGlyphFlags.HasInstructions) != 0) {
            int instructionLength = GetReader().ReadUInt16();
            GetReader().ReadBytes(instructionLength);
        }
    }
    private void ReadSimpleGlyph(ScaledPathRenderer renderer) {
        int pointCount, flagIndex, xIndex, yIndex, pointIndex;
        byte[] flags;
        int[] endPoints;
        int i, j;
        int[] xCoordinates, yCoordinates;
        int m;
        bool[] xBits, yBits;
        int contourIndex;
        // Reads the contour count, then discards the four bounding-box values.
        int contourCount = GetReader().ReadInt16();
        GetReader().ReadInt16();
        GetReader().ReadInt16();
        GetReader().ReadInt16();
        GetReader().ReadInt16();
        endPoints = new int[contourCount];
        for (j = 0; j < contourCount; j++) {
            endPoints[j] = GetReader().ReadUInt16();
        }
        pointCount = 0;
        // For increasing end points such as 3 and 9, pointCount goes 4 then 10, one more than the
        // last end point; with no contours it stays 0.
        for (i = 0; i < endPoints.Length; i++) {
            pointCount = 1 + (pointCount < endPoints[i] ? endPoints[i] : pointCount);
        }
        byte flag;
        bool isEndPoint;
        // Instruction bytes are read and discarded only to reach the flags.
        ushort instructionLength = GetReader().ReadUInt16();
        GetReader().ReadBytes(instructionLength);
        flags = new byte[pointCount];
        for (flagIndex = 0; flagIndex < pointCount; flagIndex++) {
            flag = GetReader().ReadByte();
            flags[flagIndex] = flag;
            // ByteToBits entry 3 means the next byte is a repeat count: the same flag fills that
            // many following slots, but never past pointCount. A count of 2 at index 0 fills slots
            // 0 to 2 and the outer loop resumes at 3.
            if (DataHelpers.ByteToBits(flags[flagIndex])[3]) {
                byte repeatCount = GetReader().ReadByte();
                for (m = 0; m < repeatCount && flagIndex + 1 < pointCount; m++) {
                    flagIndex++;
                    flags[flagIndex] = flag;
                }
            }
        }
        xCoordinates = new int[pointCount];
        for (xIndex = 0; xIndex < pointCount; xIndex++) {
            xBits = DataHelpers.ByteToBits(flags[xIndex]);
            // Entry 1 means a one-byte value whose sign comes from entry 4: byte 12 with entry 4
            // clear gives -12. Without entry 1, entry 4 reads nothing and leaves the slot at its
            // initial 0; otherwise a signed 16-bit value is read.
            if (xBits[1]) {
                xCoordinates[xIndex] = GetReader().ReadByte() * (xBits[4] ? 1 : -1);
            } else {
                xCoordinates[xIndex] = xBits[4] ? xCoordinates[xIndex] : GetReader().ReadInt16();
            }
        }
        yCoordinates = new int[pointCount];
        // Same scheme as x, using entries 2 and 5 of each flag.
        for (yIndex = 0; yIndex < pointCount; yIndex++) {
            yBits = DataHelpers.ByteToBits(flags[yIndex]);
            if (yBits[2]) {
                yCoordinates[yIndex] = GetReader().ReadByte() * (yBits[5] ? 1 : -1);
            } else {
                yCoordinates[yIndex] = yBits[5] ? yCoordinates[yIndex] : GetReader().ReadInt16();
            }
        }
        contourIndex = 0;
        // contourIndex advances after each matched end point, so a point is marked as a contour
        // end when its index equals the next unmatched entry of endPoints; flag entry 0 is passed
        // along with it.
        for (pointIndex = 0; pointIndex < pointCount; pointIndex++) {
            bool[] pointBits = DataHelpers.ByteToBits(flags[pointIndex]);
            isEndPoint = contourIndex < endPoints.Length && endPoints[contourIndex] == pointIndex;
            if (isEndPoint) {
                contourIndex++;
            }
            renderer.GetPoints().AddPoint(xCoordinates[pointIndex], yCoordinates[pointIndex], pointBits[0], isEndPoint);
        }
    }
    /// <summary>
    /// The arithmetic shift gives the signed top two bits and the mask the low 14 bits, divided by
    /// 16383: 0x6000 gives 1 + 8192/16383, about 1.50003, and 0xC000 gives -1 + 0.
    /// </summary>
    private float ReadF2Dot14() {
        short value = GetReader().ReadInt16();
        int integerPart = value >> 14;
        float fractionPart = (value & 16383) / 16383f;
        return integerPart + fractionPart;
    }
    internal override void ReadChunk(out byte[] data, out uint checksum, out uint length) {
        if (!IsStreamed()) {
            base.ReadChunk(out data, out checksum, out length);
            return;
        }
        using (System.IO.MemoryStream stream = new System.IO.MemoryStream()) {
            BinaryPrimitiveWriter writer = new BinaryPrimitiveWriter(stream);
            foreach (byte[] chunk in chunks) {
                writer.WriteBytes(chunk);
            }
            PadAndChecksum(writer, stream, out data, out checksum, out length);
        }
    }
    /// <summary>
    /// This is the same reader whose stream position ReadGlyph sets, so every read here follows
    /// that seek.
    /// </summary>
    private BinaryStreamReader GetReader() {
        return GetSource().Reader;
    }
}
