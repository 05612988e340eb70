/// <summary>
/// Produces a FontWrapper from an IDocumentAccessor and a Page.
/// </summary>
internal interface IPageRenderer2 {
	// Метаданные: Методы
	FontWrapper Render(IDocumentAccessor p0, DraneZo.Page p1);
}
