internal sealed class DocumentInfoSaver : IDocumentSaver2
{
	public string GetFileName()
	{
		return StringTable5.Lookup(-844359817);
	}

	public void Save(DraneZo.Document document, Destination node)
	{
		// Stores the same string that GetFileName returns as an Info entry.
		document.Info.Add(StringTable5.Lookup(-844159663), StringTable5.Lookup(-844359817));
	}
}
