/// <summary>
/// Auto is 0, so an unset value means automatic choice. Values count up to Jpeg at 6.
/// </summary>
internal enum CompressionKind
{
	/// <summary>
	/// AUTO
	/// </summary>
	Auto,
	/// <summary>
	/// None
	/// </summary>
	None,
	/// <summary>
	/// RLE
	/// </summary>
	Rle,
	/// <summary>
	/// Flate
	/// </summary>
	Flate,
	/// <summary>
	/// LZW with Baseline Predictor
	/// </summary>
	LzwBaselinePredictor,
	/// <summary>
	/// LZW with Optimized Delta Predictor
	/// </summary>
	LzwOptimizedPredictor,
	/// <summary>
	/// JPEG
	/// </summary>
	Jpeg
}
