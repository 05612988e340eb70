internal sealed partial class PackedIndexDecoder : ByteTransformBase
{
    /// <summary>
    /// Fills a 256-entry table that maps every possible input byte to its decoded output byte, so
    /// DecodeRows can translate whole bytes with one lookup each. Each byte holds 8 /
    /// BitsPerComponent packed indices, read from the high bits down. With BitsPerComponent 2 there
    /// are four fields at shifts 6, 4, 2 and 0; each is masked with 3, remapped, and shifted back
    /// into its place.
    /// </summary>
    protected override void BuildLookupTable()
    {
        // Both inputs are checked before either branch runs, so the Flate branch also needs
        // DecodeArray and LookupData to be set.
        if (DecodeArray == null)
            throw new System.ArgumentNullException(ResourceStrings.GetString(989954828));
        if (LookupData == null)
            throw new System.ArgumentNullException(ResourceStrings.GetString(989954936));
        lookupTable = new byte[256];
        int flateValue, codeValue, flateShift, codeShift;
        var pow2BitsPerPosition = (int)System.Math.Pow(2, BitsPerComponent);
        var maxIndex = pow2BitsPerPosition - 1;
        byte item;
        int bit1, bit2, index;
        byte[] buf = null;
        var positionsPerByte = 8 / BitsPerComponent;
        var mask = maxIndex;
        if (Mode.Equals(DecodeMode.Flate))
        {
            buf = BuildIndexMap(MappingSource, ComponentCount, ComponentCount, pow2BitsPerPosition, pow2BitsPerPosition);
            for (flateValue = 0; flateValue < 256; flateValue++)
            {
                flateShift = 8 - BitsPerComponent;
                item = 0;
                for (bit1 = 0; bit1 < positionsPerByte; bit1++)
                {
                    index = (flateValue >> flateShift) & mask;
                    index = buf[index];
                    item |= (byte)(index << flateShift);
                    flateShift -= BitsPerComponent;
                }
                lookupTable[flateValue] = item;
            }
        }
        else
        {
            int[] code = ByteTransformBase.CreateDecodeRange(DecodeArray, BitsPerComponent).ToIntArray();
            PaletteMap coder = new PaletteMap(LookupData);
            for (codeValue = 0; codeValue < 256; codeValue++)
            {
                codeShift = 8 - BitsPerComponent;
                item = 0;
                for (bit2 = 0; bit2 < positionsPerByte; bit2++)
                {
                    index = (codeValue >> codeShift) & mask;
                    var encodedPos = code[index];
                    var str = coder.MapIndex(encodedPos);
                    // A mapped index that does not fit in BitsPerComponent bits is replaced by
                    // FallbackIndex, so it cannot spill into the neighbouring field.
                    if (str > mask)
                        str = FallbackIndex;
                    item |= (byte)(str << codeShift);
                    codeShift -= BitsPerComponent;
                }
                lookupTable[codeValue] = item;
            }
        }
    }
    protected override void DecodeRows(byte[] data, int offset, int width, int height, int rows, byte[] imageData, int indexStart, int rowWidth)
    {
        // The byte span covers bits width through width + height * BitsPerComponent - 1. For
        // example, width 0, height 10 and BitsPerComponent 2 give lastByte 2, firstByte 0 and
        // three bytes per row.
        int lastByte = (width + height * BitsPerComponent - 1) / 8;
        int firstByte = width / 8;
        int byteCount = (lastByte - firstByte + 1);
        for (int i = 0; i < rows; i++)
        {
            // Input rows lie Stride bytes apart; output rows lie rowWidth bytes apart, starting at
            // indexStart.
            int ofs1 = offset + Stride * i;
            int ofs2 = i * rowWidth + indexStart;
            for (int p = 0; p < byteCount; p++)
            {
                var item = lookupTable[data[ofs1 + p]];
                imageData[ofs2 + p] = item;
            }
        }
    }
}
