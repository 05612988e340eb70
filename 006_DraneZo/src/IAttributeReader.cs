/// <summary>
/// Reads a list of ChildItem entries from a stream, given an integer argument.
/// </summary>
internal interface IAttributeReader {
	// Метаданные: Методы
	System.Collections.Generic.List<ChildItem> ReadItems(System.IO.Stream p0, int p1);
}
