/// <summary>
/// Visitor contract, also an IOptionReader, with one callback per element kind: graphics, paths,
/// images, text, annotations, forms, actions, destinations, links, bookmarks, outlines, pages and
/// resources. Further callbacks handle plain objects, comments, collections, lists, named values
/// and entries. VisitGraphic and VisitPath take the same element type, as do VisitBookmark and
/// VisitOutline, and VisitResource and VisitXObject, so the caller's choice of method carries the
/// distinction. Flush and Reset complete the contract.
/// </summary>
internal interface IElementVisitor : IOptionReader
{
	void VisitGraphic(GraphicElement2 element);

	void VisitPath(GraphicElement2 element);

	void VisitImage(ImageElement element);

	void VisitText(TextElement element);

	void VisitObject(object value);

	void VisitAnnotation(AnnotationElement element);

	void VisitComment(object value);

	void VisitCollection(object owner, ItemList<object> items);

	void VisitList(ItemList<object> items);

	void VisitForm(FormElement element);

	void VisitAction(ActionElement element);

	void VisitDestination(DestinationElement element);

	void VisitLink(LinkElement element);

	void VisitEntry(EntryNode entry, object value, bool flag);

	void Flush();

	void VisitItems(ItemList<object> items);

	void VisitNamed(string name, object value);

	void VisitBookmark(BookmarkElement element);

	void VisitOutline(BookmarkElement element);

	void VisitPage(PageElement element);

	void VisitResource(ResourceElement element);

	void VisitXObject(ResourceElement element);

	void VisitEntryDefault(EntryNode entry, object value);

	void Reset();
}
