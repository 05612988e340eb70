/// <summary>
/// Maps a PropertyKey2 to an OwnerReference.
/// </summary>
internal interface IFontResolver {
	// Метаданные: Методы
	OwnerReference Resolve(PropertyKey2 p0);
}
