/// <summary>
/// Eleven raster row encodings, from unencoded through JPEG, plus three PCL6 variants.
/// </summary>
internal enum RasterEncoding
{
    UNENCODED = 0,
    RUN_LENGTH = 1,
    TIFF = 2,
    DELTA_ROW = 3,
    EMPTY_ROW = 4,
    ADAPTIVE = 5,
    DUPLICATE_ROW = 6,
    JPEG = 7,
    PCL6_UNENCODED = 8,
    PCL6_RUN_LENGTH = 9,
    PCL6_DELTA_ROW = 10,
}
