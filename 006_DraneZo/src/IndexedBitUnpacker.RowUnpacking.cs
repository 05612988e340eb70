internal partial class IndexedBitUnpacker : PixelConverter {
    /// <summary>
    /// Fills expandTable so that each packed input byte can be turned into whole output bytes by
    /// table lookup alone. Segment k, which starts at k*256, holds output byte k for every input
    /// byte value. The mode decides how each sample is mapped: through the decode array and colour
    /// table, taken as is, or through a level table. DecodeArray and ColorTable must not be null in
    /// any mode.
    /// </summary>
    protected override void BuildLookupTable() {
        if (DecodeArray == null) {
            throw new System.ArgumentNullException(StringTable.Get(-75467358));
        }
        if (ColorTable == null) {
            throw new System.ArgumentNullException(StringTable.Get(-75467306));
        }
        // Example: BitsPerComponent 1 with OutputBits 4 gives 2 input levels, 8 samples per input
        // byte, a mask of 1 and an output maximum of 15.
        int inputLevels = (int)System.Math.Pow(2d, BitsPerComponent);
        int inputsPerByte = 8 / BitsPerComponent;
        int inputMask = inputLevels - 1;
        int outputLevels = (int)System.Math.Pow(2d, OutputBits);
        int outputMax = outputLevels - 1;
        int outputsPerByte = 8 / OutputBits;
        // This is how many output bytes one input byte expands into. With the example above it is
        // 8/2 = 4.
        bytesPerInputByte = inputsPerByte / outputsPerByte;
        int samplesPerOutputByte = outputsPerByte;
        // When outputs pack more samples per byte than inputs, the quotient is 0. Each input byte
        // then gives one output byte holding all of its samples in the top bits, with the lower
        // bits left zero. Example: BitsPerComponent 4 with OutputBits 1 puts 2 samples into bits 7
        // and 6.
        if (bytesPerInputByte == 0) {
            bytesPerInputByte = 1;
            samplesPerOutputByte = inputsPerByte;
        }
        // This is the number of input bits that feed each output byte. UnpackIndexedRows uses it
        // to find which segment the start bit falls in. With the example above it is 2.
        bitsPerOutputByte = 8 / bytesPerInputByte;
        expandTable = new byte[256 * bytesPerInputByte];
        if (Mode == PaletteMode.Mapped) {
            LookupTable table = new LookupTable(ColorTable);
            // The index map turns each raw sample value into an index according to the decode
            // array, and that index is then looked up in the colour table.
            int[] indices = PixelConverter.CreateIndexMap(DecodeArray, BitsPerComponent).ToArray();
            for (int value = 0; value < 256; value++) {
                int inShift = 8 - BitsPerComponent;
                // inShift keeps going down across segments and is not reset, so segment k reads
                // the samples that follow those used by segment k-1. outShift restarts for each
                // output byte, and the earliest sample goes into the highest bits.
                for (int sample = 0, offset = 0; sample < inputsPerByte; sample += samplesPerOutputByte, offset += 256) {
                    byte packed = 0;
                    int outShift = 8 - OutputBits;
                    for (int n = 0; n < samplesPerOutputByte; n++) {
                        int index = indices[value >> inShift & inputMask];
                        int mapped = table.Lookup(index);
                        // A mapped value too large for OutputBits is replaced with FallbackIndex,
                        // so it cannot spill into the bits of the next sample.
                        if (mapped > outputMax) {
                            mapped = FallbackIndex;
                        }
                        packed |= (byte)(mapped << outShift);
                        inShift -= BitsPerComponent;
                        outShift -= OutputBits;
                    }
                    expandTable[value + offset] = packed;
                }
            }
            return;
        }
        if (Mode == PaletteMode.Direct) {
            for (int value = 0; value < 256; value++) {
                int inShift = 8 - BitsPerComponent;
                for (int sample = 0, offset = 0; sample < inputsPerByte; sample += samplesPerOutputByte, offset += 256) {
                    byte packed = 0;
                    int outShift = 8 - OutputBits;
                    for (int n = 0; n < samplesPerOutputByte; n++) {
                        // In direct mode the raw sample is the output value, with the same range
                        // check and fallback as the mapped mode.
                        int mapped = value >> inShift & inputMask;
                        if (mapped > outputMax) {
                            mapped = FallbackIndex;
                        }
                        packed |= (byte)(mapped << outShift);
                        inShift -= BitsPerComponent;
                        outShift -= OutputBits;
                    }
                    expandTable[value + offset] = packed;
                }
            }
            return;
        }
        // In any other mode each raw sample becomes a precomputed level, and no range check is
        // made.
        byte[] levels = BuildLevelTable(Palette, DecoderTables, PixelLayout, inputLevels, outputLevels);
        for (int value = 0; value < 256; value++) {
            int inShift = 8 - BitsPerComponent;
            for (int sample = 0, offset = 0; sample < inputsPerByte; sample += samplesPerOutputByte, offset += 256) {
                byte packed = 0;
                int outShift = 8 - OutputBits;
                for (int n = 0; n < samplesPerOutputByte; n++) {
                    int level = levels[value >> inShift & inputMask];
                    packed |= (byte)(level << outShift);
                    inShift -= BitsPerComponent;
                    outShift -= OutputBits;
                }
                expandTable[value + offset] = packed;
            }
        }
    }
    /// <summary>
    /// Expands each row through expandTable, which BuildLookupTable must have filled first. Only
    /// the input bytes covering startBit through startBit+width*BitsPerComponent-1 are read, and
    /// only the output bytes covering those bits are written.
    /// </summary>
    protected override void UnpackIndexedRows(byte[] source, int sourceOffset, int startBit, int width, int height, byte[] destination, int destinationOffset, int destinationStride) {
        int bitCount = width * BitsPerComponent;
        // firstByte and lastByte are the input bytes holding the first and last bits of the span.
        int lastByte = (startBit + bitCount - 1) / 8;
        int firstByte = startBit / 8;
        int sourceBytes = lastByte - firstByte + 1;
        // Bit positions are scaled by bytesPerInputByte to count output bytes. Example with 4
        // output bytes per input byte, startBit 5 and width 6: firstOutput is 2, outputBytes is
        // 43/8 - 2 + 1 = 4, and startPart is 5/2 % 4 = 2.
        int firstOutput = startBit * bytesPerInputByte / 8;
        int outputBytes = ((bitCount + startBit) * bytesPerInputByte - 1) / 8 - firstOutput + 1;
        // startPart is the segment inside the first input byte where startBit falls, so output
        // bytes for the skipped leading bits are not written.
        int startPart = startBit / bitsPerOutputByte % bytesPerInputByte;
        for (int row = 0; row < height; row++) {
            int src = sourceOffset + SourceStride * row;
            int dst = row * destinationStride + destinationOffset;
            int tableOffset = startPart * 256;
            int written = 0;
            int part = startPart;
            for (int n = 0; n < sourceBytes; n++) {
                byte value = source[src++];
                // The first input byte gives only the segments from part onward; in the example
                // that is segments 2 and 3.
                int count = System.Math.Min(bytesPerInputByte, bytesPerInputByte - part);
                // This caps the last input byte at the outputs still needed. In the example the
                // second input byte writes only segments 0 and 1.
                count = System.Math.Min(count, outputBytes - written);
                for (int m = 0; m < count; m++) {
                    byte packed = expandTable[tableOffset + value];
                    destination[dst + written++] = packed;
                    tableOffset += 256;
                }
                // Every input byte after the first starts again at segment 0.
                tableOffset = 0;
                part = 0;
            }
        }
    }
}
