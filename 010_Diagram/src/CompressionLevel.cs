/// <summary>
/// Levels 0 to 9, where None, BestSpeed, Default and BestCompression equal 0, 1, 6 and 9.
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
