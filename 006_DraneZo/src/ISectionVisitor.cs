/// <summary>
/// Visitor with one Visit overload for each section type: paragraph, table, image, list and header.
/// </summary>
internal interface ISectionVisitor {
	void Visit(ParagraphSection section);
	void Visit(TableSection section);
	void Visit(ImageSection section);
	void Visit(ListSection section);
	void Visit(HeaderSection section);
}
