internal enum BrushType
{
	/// <summary>
	/// Solid comes first, so it has value 0 and is the enum's default.
	/// </summary>
	Solid,

	/// <summary>
	/// Indicates a Hatched fill.
	/// </summary>
	Hatch,

	/// <summary>
	/// Indicates a Texture fill.
	/// </summary>
	Texture,

	/// <summary>
	/// Indicates a LinearGradient.
	/// </summary>
	LinearGradient,

	/// <summary>
	/// Indicates a PathGradient.
	/// </summary>
	PathGradient
}
