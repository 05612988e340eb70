/// <summary>
/// Seven image filter choices numbered zero to six; Auto is the zero default.
/// </summary>
internal enum ImageFilter
{
	Auto,
	None,
	Rle,
	Flate,
	LzwBaselinePredictor,
	LzwOptimizedPredictor,
	Jpeg
}
