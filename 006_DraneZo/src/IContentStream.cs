/// <summary>
/// Content stream that returns its text and operators by index and holds replaceable resources. It
/// accepts page render info and dash segments, and writes itself to a writer or a StringBuilder.
/// </summary>
internal interface IContentStream

{
	string GetText();

	void Add(PageRenderInfo info);

	void SetItems(System.Collections.Generic.IList<DashSegment> segments);

	void Write(IStreamWriter2 writer);

	DraneZo.Operator GetOperator(int index);

	INodeBase GetResources();

	void SetResources(INodeBase resources);

	void Append(System.Text.StringBuilder builder);

}
