/// <summary>
/// Compression type identificators.
/// </summary>
internal enum RasterCompression
{
    /// <summary>
    /// Values count up from zero in declaration order, so reordering or inserting members changes
    /// them.
    /// </summary>
    UNENCODED,
    RUN_LENGTH,
    TIFF,
    DELTA_ROW,
    EMPTY_ROW,
    ADAPTIVE,
    DUPLICATE_ROW,
    JPEG,
    PCL6_UNENCODED,
    PCL6_RUN_LENGTH,
    PCL6_DELTA_ROW
}
