/// <summary>
/// Both int arguments are required; no overload supplies defaults.
/// </summary>
internal interface IRangeProvider2 {
	// Метаданные: Методы
	IGraphicsContext GetContext(int p0, int p1);
}
