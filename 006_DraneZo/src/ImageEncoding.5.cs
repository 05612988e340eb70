/// <summary>
/// Eleven image encodings. UNENCODED is 0, and the PCL6 variants are 8 to 10.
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
