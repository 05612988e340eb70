/// <summary>
/// Offers the same source as an item array and as one string.
/// </summary>
internal interface IStringListSource {
	// Метаданные: Методы
	string[] GetItems();
	string GetText();
}
