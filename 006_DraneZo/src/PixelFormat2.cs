/// <summary>
/// Holds a predictor and a ColumnSpec bit depth as a decode-parameters resource and derives width
/// helpers from the depth's numeric value. It writes itself through OutputWriter in one of two
/// forms, chosen by whether that value is at most 1.
/// </summary>
internal class PixelFormat2 : ResourceBase2
{
    internal int Predictor;

    internal ColumnSpec BitDepth;

    internal PixelFormat2(int predictor, ColumnSpec bitDepth)
        : base(NodeKind13.DecodeParameters)
    {
        this.Predictor = predictor;
        this.BitDepth = bitDepth;
    }

    internal bool IsHighBitDepth()
    {
        bool value = FixedPointMath.IsOdd((int)this.BitDepth);
        return value;
    }

    internal ColumnSpec GetPaddedBitDepth()
    {
        ColumnSpec value = RoundUpBitDepth(this.BitDepth);
        return value;
    }

    internal byte GetBytesPerPixel()
    {
        // Integer division: a depth of 12 gives 1, and any depth below 8 gives 0.
        byte value = (byte)((int)this.BitDepth / 8);
        return value;
    }

    internal override void WriteTo(OutputWriter writer)
    {
        // Depth 0 or 1 writes a name chosen by which of the two it is, plus the predictor only
        // when it is nonzero. Larger depths write a prefix chosen by IsHighBitDepth and then a
        // letter: 'R' above 8, 'L' for 5 to 8, 'M' for 2 to 4.
        if ((int)this.BitDepth <= 1)
        {
            writer.WriteRaw(StringDecoder2.GetString(1580374353)).WriteName((int)this.BitDepth == 0 ? StringDecoder2.GetString(1580672082) : StringDecoder2.GetString(1580672088));

            if (this.Predictor != 0)
                writer.WriteName(StringDecoder2.GetString(1579581523)).WriteInteger(this.Predictor);
        }
        else
            writer.WriteRaw(IsHighBitDepth() ? StringDecoder2.GetString(1580668665) : StringDecoder2.GetString(1580296266)).WriteChar((int)this.BitDepth > 8 ? 'R' : (int)this.BitDepth > 4 ? 'L' : 'M');
    }

    internal override ResourceBase2 Clone()
    {
        ResourceBase2 clone = new PixelFormat2(this.Predictor, this.BitDepth);

        return clone;
    }

    internal static ColumnSpec GetPreviousBitDepth(ColumnSpec bitDepth)
    {
        // There is no lower-bound check, so 0 becomes -1.
        ColumnSpec firstDepth = (ColumnSpec)((int)bitDepth - 1);
        return firstDepth;
    }

    internal static ColumnSpec RoundUpBitDepth(ColumnSpec bitDepth)
    {
        // Moves to the top of the depth's group of four: 5 becomes 7, 8 becomes 11, and 3 stays 3.
        ColumnSpec depth = (ColumnSpec)(4 * ((int)bitDepth / 4) + 3);
        return depth;
    }
}
