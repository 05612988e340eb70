/// <summary>
/// Resource dictionary extending INamedObjectCollection with sub-collections for fonts, XObjects,
/// ExtGStates, color spaces, patterns and shadings, plus properties and a resource cache. The Add
/// methods return an ITextBlock, and the TryFind methods report through an out ITextBlock whether a
/// font or page set is already present.
/// </summary>
internal interface INodeCollection : INamedObjectCollection, IDocumentObject, INodeBase, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDocumentObject>>, System.Collections.IEnumerable {
	// Метаданные: Методы
	INamedObjectCollection GetFonts();
	INamedObjectCollection GetXObjects();
	INamedObjectCollection GetExtGStates();
	INamedObjectCollection GetColorSpaces();
	INamedObjectCollection GetPatterns();
	INamedObjectCollection GetShadings();
	IItemList3 GetProperties();
	DefaultDictionary<string, aph> GetResourceCache();
	ITextBlock AddFont(FontMetrics2 p0);
	ITextBlock AddPageResource(IDocumentPageSet p0);
	ITextBlock AddFontDescriptor(FontDescriptorRef p0);
	bool TryFindFont(FontMetrics2 p0, out ITextBlock p1);
	bool TryFindPageResource(IDocumentPageSet p0, out ITextBlock p1);
}
