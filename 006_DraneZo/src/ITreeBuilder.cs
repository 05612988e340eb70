/// <summary>
/// Builds and edits a tree of ITreeElement nodes through calls on the builder rather than on the
/// nodes. It creates nodes from IPageMetrics, an int kind or a tag, and navigates to the root,
/// parent, children by index and sibling. It reads and sets depth, level, tag, value and start and
/// end bounds for each node. Children can be attached, inserted, removed, replaced, merged and
/// spliced by index.
/// </summary>
internal interface ITreeBuilder
{
	ITreeElement CreateNode(IPageMetrics metrics);

	ITreeElement Clone(ITreeElement node);

	ITreeElement GetParent(ITreeElement node);

	ITreeElement GetRoot();

	ITreeElement Insert(ITextRangeProvider provider, IPageMetrics start, IPageMetrics end, ebt options);

	bool IsEmpty(ITreeElement node);

	void Attach(ITreeElement parent, ITreeElement child);

	ITreeElement Merge(ITreeElement first, ITreeElement second);

	ITreeElement GetFirstChild(ITreeElement node);

	int GetChildCount(ITreeElement node);

	ITreeElement CreateChild(IPageMetrics metrics, ITreeElement parent);

	ITreeElement CreateNodeOf(int kind, IPageMetrics metrics);

	ITreeElement CreateNodeOfNamed(int kind, IPageMetrics metrics, string tag);

	ITreeElement CreateNodeNamed(int kind, string tag);

	int GetDepth(ITreeElement node);

	void SetDepth(ITreeElement node, int depth);

	string GetTag(ITreeElement node);

	void SetTag(ITreeElement node, string tag);

	IPageMetrics GetValue(ITreeElement node);

	void SetBounds(ITreeElement node, IPageMetrics start, IPageMetrics end);

	int GetStart(ITreeElement node);

	int GetEnd(ITreeElement node);

	ITreeElement GetChildAt(ITreeElement node, int index);

	void InsertChild(ITreeElement node, int index, ITreeElement child);

	ITreeElement RemoveChildAt(ITreeElement node, int index);

	int GetIndex(ITreeElement node);

	ITreeElement GetSibling(ITreeElement node);

	void Replace(ITreeElement oldNode, ITreeElement newNode);

	int GetLevel(ITreeElement node);

	void SetLevel(ITreeElement node, int level);

	void Splice(ITreeElement node, int start, int count, ITreeElement replacement);
}
