/// <summary>
/// The last three Append overloads differ only in their second argument, so passing a bare null
/// there is ambiguous at compile time.
/// </summary>
internal interface IBlockAppender
{
	void Append(zyd block);

	void Append(zyd block, IPattern pattern);

	void Append(zyd block, IContainer container);

	void Append(zyd block, axq parent);

	axq Build(IGraphicsState state, IPattern pattern);

	/// <summary>
	/// Reports a count as an int.
	/// </summary>
	int GetCount();
}
