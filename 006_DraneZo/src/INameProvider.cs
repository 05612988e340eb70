/// <summary>
/// Single read accessor; this interface carries no setter.
/// </summary>
internal interface INameProvider {
	// Метаданные: Методы
	string GetName();
}
