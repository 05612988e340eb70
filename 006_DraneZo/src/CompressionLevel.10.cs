/// <summary>
/// Named levels alias numbers: None equals Level0, BestSpeed equals Level1, Default equals Level6,
/// and BestCompression equals Level9.
/// </summary>
internal enum CompressionLevel
{
	/// <summary>
	/// Compression level None - no compression.
	/// </summary>
	None,
	Level0 = 0,
	/// <summary>
	/// BestSpeed Compression - run faster but get less compression.
	/// </summary>
	BestSpeed,
	Level1 = 1,
	Level2 = 2,
	Level3 = 3,
	Level4 = 4,
	Level5 = 5,
	Default = 6,
	Level6 = 6,
	Level7 = 7,
	Level8 = 8,
	/// <summary>
	/// BestCompression - get the best compression.
	/// </summary>
	BestCompression = 9,
	Level9 = 9
}
