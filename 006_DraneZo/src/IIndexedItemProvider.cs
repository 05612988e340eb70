/// <summary>
/// Lookup is keyed by a wqe value together with an int.
/// </summary>
internal interface IIndexedItemProvider {
	// Метаданные: Методы
	IGlyphFilter GetItem(wqe p0, int p1);
}
