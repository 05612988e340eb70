/// <summary>
/// Binds embeddable fonts to PDF elements, list nodes or composite lists, creates composite-list
/// handles from font programs and reports a capacity.
/// </summary>
internal interface IBindingTarget
{
	void Bind(EmbeddableFont font);

	void Bind(EmbeddableFont font, IPdfElement element);

	void Bind(EmbeddableFont font, IListNode node);

	void Bind(EmbeddableFont font, ICompositeList list);

	ICompositeList CreateHandle(IFontProgram program, IPdfElement element);

	int GetCapacity();
}
