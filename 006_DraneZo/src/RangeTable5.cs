using System;

/// <summary>
/// Base class holding the common attributes of mesh shadings.
/// </summary>
internal abstract class RangeTable5 : ContentStreamWriter4
{
    private readonly int bitsPerCoordinate;
    private readonly int bitsPerComponent;
    private readonly float[] decodeCoordinates;
    private readonly float[] decodeColors;

    /// <summary>
    /// Gets the shading type.
    /// </summary>
    protected abstract int GetKindCode();

    internal RangeTable5(RenderContext4 pattern, int bitsPerCoordinate, int bitsPerComponent, float[] communeCoordinates, float[] communeColors)
        : base(pattern)
    {
        this.bitsPerCoordinate = bitsPerCoordinate;
        this.bitsPerComponent = bitsPerComponent;
        CheckValues(communeCoordinates, this.GetDimensions());
        this.decodeCoordinates = communeCoordinates;
        CheckValues(communeColors, this.GetComponents());
        this.decodeColors = communeColors;
    }

    private static void CheckValues(float[] values, int bitsPerItemDegree)
    {
        if (values.Length % bitsPerItemDegree != 0)
        {
            throw new ArgumentException(StringDecoder2.GetString(1580246285));
        }
        for (int index = 0; index < bitsPerItemDegree; index++)
        {
            if (values[index * 2] > values[index * 2 + 1])
            {
                throw new ArgumentException(StringDecoder2.GetString(1580246316));
            }
        }
    }

    internal override void OnPrepare(StreamTableWriter writer)
    {
        writer.WriteNameInteger(StringDecoder2.GetString(1580246477), this.GetKindCode());
        writer.WriteNameArray(StringDecoder2.GetString(1580246489), this.decodeCoordinates);
        writer.WriteNameArray(StringDecoder2.GetString(1580246511), this.decodeColors);
        base.OnPrepare(writer);
    }

    /// <summary>
    /// Gets the decode array for coordinates.
    /// </summary>
    internal float[] GetMinimums() => this.decodeCoordinates;

    /// <summary>
    /// Gets the decode array for color components.
    /// </summary>
    internal float[] GetMaximums() => this.decodeColors;

    /// <summary>
    /// Gets bits per coordinate.
    /// </summary>
    internal int GetDimensions() => this.bitsPerCoordinate;

    /// <summary>
    /// Gets bits per color component.
    /// </summary>
    internal int GetComponents() => this.bitsPerComponent;
}
