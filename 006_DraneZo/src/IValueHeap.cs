/// <summary>
/// Operations on untyped value objects: wrapping range nodes or text with an int kind, creating and
/// testing nulls, combining, cloning, and reading or changing a value's text, index, parent, rank
/// and items. Every value travels as object, so the compiler checks none of the types involved.
/// </summary>
internal interface IValueHeap
{
	object Wrap(IRangeNode node);

	object Unwrap(object value);

	object Clone(object value);

	object CreateNull();

	object Invoke(CallTarget target, IRangeNode first, IRangeNode second, CallOptions options);

	bool IsNull(object value);

	void Assign(object target, object value);

	object Combine(object first, object second);

	object Resolve(object value);

	int CountOf(object value);

	/// <summary>
	/// Combine has two forms: one joins two objects and the other joins a range node with an
	/// object.
	/// </summary>
	object Combine(IRangeNode node, object value);

	object Wrap(int kind, IRangeNode node);

	object Wrap(int kind, IRangeNode node, string text);

	object Wrap(int kind, string text);

	int IndexOf(object value);

	void SetIndex(object value, int index);

	string GetText(object value);

	void SetText(object value, string text);

	IRangeNode GetNode(object value);

	void Link(object value, IRangeNode first, IRangeNode second);

	int GetDepth(object value);

	int GetSize(object value);

	object GetItem(object value, int index);

	void SetItem(object value, int index, object item);

	object GetElement(object value, int index);

	int GetFlags(object value);

	object GetParent(object value);

	void Attach(object value, object parent);

	int GetRank(object value);

	void Promote(object value, int rank);

	void Splice(object value, int start, int count, object items);
}
