/// <summary>
/// Single callback taking an aadi value.
/// </summary>
internal interface IPathHandler {
	// Метаданные: Методы
	void Handle(aadi p0);
}
