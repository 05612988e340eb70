/// <summary>
/// Raster row encoding modes, including PCL6 variants, with implicit values starting at zero.
/// </summary>
internal enum RasterEncoding
{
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
