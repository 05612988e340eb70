/// <summary>
/// How an image repeats: tiled, flipped on X, Y or both, or clamped.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ApiVersionAttribute(ApiVersionKind.Version3)]
internal enum ImageTileMode {
	// Метаданные: Поля
	Tile = 0,
	TileFlipX = 1,
	TileFlipY = 2,
	TileFlipXY = 3,
	Clamp = 4,
}
