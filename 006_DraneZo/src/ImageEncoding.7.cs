/// <summary>
/// Raster row encodings, running from unencoded and run-length through TIFF, delta-row and JPEG,
/// plus three PCL6 variants.
/// </summary>
internal enum ImageEncoding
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
