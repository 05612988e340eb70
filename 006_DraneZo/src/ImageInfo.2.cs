/// <summary>
/// Holds image metadata as public fields: size, color space and filter names, bit depth, component
/// count and row stride. It also holds offset and length, predictor, color and column parameters,
/// and several integer tags.
/// </summary>
internal sealed class ImageInfo
{
    public int Width;

    public string ColorSpaceName;

    public string FilterName;

    public int Height;

    public int BitsPerComponent;

    public int ComponentCount;

    public int RowStride;

    public int Offset;

    public int Length;

    public int Flags;

    public int Predictor;

    public int Colors;

    public int Columns;

    public int Rows;

    public int Kind;

    public int Reserved;

    public int Sequence;

    public int Checksum;
}
