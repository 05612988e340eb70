/// <summary>
/// Single-method resolver from a vqv to a kqr.
/// </summary>
internal interface IKeywordResolver {
	// Метаданные: Методы
	kqr Resolve(vqv p0);
}
