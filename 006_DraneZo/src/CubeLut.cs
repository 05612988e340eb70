/*
 * Stores a colour lookup table sampled on a regular grid and evaluates it by trilinear
 * interpolation. Read takes the grid size and sample format from a header and then loads the
 * table. BuildOffsets precomputes the index steps to a grid cell's eight corners. Interpolate
 * blends those corners for one input point, and it throws DataException until BuildOffsets has
 * run.
 */
using System;

internal class CubeLut
{
    protected byte[] Trailer = null;
    protected byte Dimensions;
    protected byte Channels;
    protected byte GridSize;
    protected byte Format;
    protected float[] Table = null;
    protected int[] Offsets = null;

    public CubeLut(byte dimensions, byte channels, byte gridSize, byte format)
    {
        this.Trailer = null;
        this.Dimensions = dimensions;
        this.Channels = channels;
        this.GridSize = gridSize;
        this.Format = format;
        this.Table = null;
        this.Offsets = null;
    }

    public static CubeLut Create(byte dimensions, byte channels, byte gridSize, byte format)
    {
        return ColorFactory.Create(dimensions, channels, gridSize, format);
    }

    public void Read(BigEndianReader6 reader)
    {
        // Layout read here: 16 header bytes whose first byte is the grid size, one format byte,
        // and three trailer bytes, followed by the table itself.
        byte[] header = reader.ReadBytes(16);
        this.Format = reader.ReadByte();
        this.Trailer = reader.ReadBytes(3);
        this.GridSize = header[0];
        if (this.GridSize < 2)
        {
            throw new DataException("Invalid LUT grid size.");
        }
        this.ReadTable(reader);
    }

    public void ReadTable(BigEndianReader6 reader)
    {
        // There is one entry per channel per grid point. For example, grid 17 with three
        // dimensions and three channels gives 17*17*17*3 = 14739 entries.
        var count = (int)(System.Math.Pow(this.GridSize, this.Dimensions) * this.Channels);
        switch (this.Format)
        {
            // Formats other than 1 and 2 leave Table unchanged.
            case 1:
                this.Table = reader.ReadUnitBytes(count);
                return;
            case 2:
                this.Table = reader.ReadUnitUInt16s(count);
                return;
        }
    }

    public virtual void BuildOffsets()
    {
        // The table is ordered with the first coordinate slowest. A step in x skips
        // Channels*GridSize*GridSize entries, a step in y skips Channels*GridSize, and a step in z
        // skips Channels. The other entries are sums giving the diagonal corners.
        this.Offsets = new int[8];
        this.Offsets[0] = 0;
        this.Offsets[1] = this.Channels*this.GridSize*this.GridSize;
        this.Offsets[2] = this.Channels*this.GridSize;
        this.Offsets[3] = this.Offsets[1] + this.Offsets[2];
        this.Offsets[4] = this.Channels;
        this.Offsets[5] = this.Offsets[4] + this.Offsets[1];
        this.Offsets[6] = this.Offsets[4] + this.Offsets[2];
        this.Offsets[7] = this.Offsets[6] + this.Offsets[1];
    }

    public virtual void Interpolate(float[] values)
    {
        if (this.GridSize < 2 || this.Table == null || this.Offsets == null
            || (long)this.Table.Length < (long)this.GridSize * this.GridSize * this.GridSize * this.Channels)
        {
            throw new DataException("LUT table does not match its grid size.");
        }

        // Only the first Dimensions inputs go through Clamp01, but x, y and z below always read
        // values[0] to values[2].
        for (var i = 0; i < this.Dimensions; i++)
        {
            values[i] = ColorMath3.Clamp01(values[i]);
        }

        float fractionX, fractionY, fractionZ, restZ, restY;
        var maxX = (byte)(this.GridSize - 1);
        var maxY = (byte)(this.GridSize - 1);
        var maxZ = (byte)(this.GridSize - 1);
        float x = values[0] * maxX;
        float y = values[1] * maxY;
        float z = values[2] * maxZ;
        var indexX = (int)x;
        var indexY = (int)y;
        var indexZ = (int)z;
        fractionX = x - indexX;
        fractionY = y - indexY;
        fractionZ = z - indexZ;
        // Example with grid 17: an input of 1 gives x = 16, which equals the top index. The cell
        // then steps back to index 15 with fraction 1, so the upper corner stays inside the table.
        SplitCoordinate(maxX, ref indexX, ref fractionX);
        SplitCoordinate(maxY, ref indexY, ref fractionY);
        SplitCoordinate(maxZ, ref indexZ, ref fractionZ);
        restZ = 1 - fractionZ;
        restY = 1 - fractionY;
        var restX = 1 - fractionX;
        int baseIndex = indexX * this.Offsets[1] + indexY * this.Offsets[2] + indexZ * this.Offsets[4];
        // Each weight pairs with the Offsets entry of the same number; weight1, for instance, uses
        // only fractionX, matching the x step in Offsets[1]. The eight weights sum to 1.
        float weight0 = restZ * restY * restX;
        float weight1 = restZ * restY * fractionX;
        float weight2 = restZ * fractionY * restX;
        float weight3 = restZ * fractionY * fractionX;
        float weight4 = fractionZ * restY * restX;
        float weight5 = fractionZ * restY * fractionX;
        float weight6 = fractionZ * fractionY * restX;
        float weight7 = fractionZ * fractionY * fractionX;
        double sum;
        for (var channel = 0; channel < this.Channels; channel++)
        {
            sum = 0;
            sum += this.Table[baseIndex + this.Offsets[0] + channel] * weight0;
            sum += this.Table[baseIndex + this.Offsets[1] + channel] * weight1;
            sum += this.Table[baseIndex + this.Offsets[2] + channel] * weight2;
            sum += this.Table[baseIndex + this.Offsets[3] + channel] * weight3;
            sum += this.Table[baseIndex + this.Offsets[4] + channel] * weight4;
            sum += this.Table[baseIndex + this.Offsets[5] + channel] * weight5;
            sum += this.Table[baseIndex + this.Offsets[6] + channel] * weight6;
            sum += this.Table[baseIndex + this.Offsets[7] + channel] * weight7;
            // Results overwrite values by channel index after x, y and z have been read. The array
            // must therefore hold at least three entries and at least Channels entries.
            values[channel] = ColorMath3.Clamp01((float)sum);
        }
    }

    protected static void SplitCoordinate(byte max, ref int index, ref float fraction)
    {
        if (index == max)
        {
            index = index - 1;
            fraction = 1;
        }
    }
}
