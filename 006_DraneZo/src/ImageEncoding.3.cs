/// <summary>
/// Image row encodings numbered from zero in declaration order.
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
