/// <summary>
/// Eleven compression methods, of which the last three carry a PCL6 prefix.
/// </summary>
internal enum PclCompressionMethod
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
