/// <summary>
/// Tracks document-info entries: attaches one with a notify flag, adds, removes, or clears them
/// all.
/// </summary>
internal interface IElementObserver {
	void Attach(IDocumentInfo info, bool notify); 
	void Add(IDocumentInfo info);
	void Remove(IDocumentInfo info);
	void Clear(); 
}
