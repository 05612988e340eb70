/// <summary>
/// Saves to an IStreamWriter2 using an ITextContext and SaveOptions.
/// </summary>
internal interface IDocumentSaver {
	// Метаданные: Методы
	void Save(IStreamWriter2 p0, ITextContext p1, DraneZo.SaveOptions p2);
}
