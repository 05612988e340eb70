/// <summary>
/// Takes a string and a bool switch and returns a string.
/// </summary>
internal interface IStringTransformer2 {
	// Метаданные: Методы
	string Transform(string p0, bool p1);
}
