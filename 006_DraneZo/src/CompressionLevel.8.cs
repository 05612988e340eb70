/// <summary>
/// Compression levels 0 through 9, with named aliases sharing values: None and Level0 are 0,
/// BestSpeed and Level1 are 1, Default and Level6 are 6, BestCompression and Level9 are 9.
/// </summary>
internal enum CompressionLevel
{
	None,
	Level0 = 0,
	BestSpeed,
	Level1 = 1,
	Level2,
	Level3,
	Level4,
	Level5,
	Default,
	Level6 = 6,
	Level7,
	Level8,
	BestCompression,
	Level9 = 9
}
