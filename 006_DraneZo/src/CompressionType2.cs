/// <summary>
/// Lists four compression choices: None, Rle, Lzw and Flate. None is zero and is therefore the
/// default.
/// </summary>
internal enum CompressionType2
{
	None,
	Rle,
	Lzw,
	Flate
}
