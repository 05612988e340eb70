/// <summary>
/// Names share values in pairs at 0, 1, 6 and 9, so ToString on those values may return either
/// name.
/// </summary>
internal enum ZlibLevel
{
	/// <summary>No compression.</summary>
	None = 0,

	/// <summary>No compression.</summary>
	Level0 = 0,

	/// <summary>The fastest compression.</summary>
	BestSpeed = 1,

	/// <summary>The fastest compression.</summary>
	Level1 = 1,

	Level2 = 2,

	Level3 = 3,

	Level4 = 4,

	Level5 = 5,

	/// <summary>Optimal speed and compression level.</summary>
	Default = 6,

	/// <summary>Optimal speed and compression level.</summary>
	Level6 = 6,

	Level7 = 7,

	Level8 = 8,

	/// <summary>The highest compression.</summary>
	BestCompression = 9,

	/// <summary>The highest compression.</summary>
	Level9 = 9
}
