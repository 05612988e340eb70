/// <summary>
/// Single accessor returning an ayk.
/// </summary>
internal interface IResourceSource {
	// Метаданные: Методы
	ayk GetResource();
}
