/// <summary>
/// Chain of paths and chainables that tests renderers and can clone itself.
/// </summary>
internal interface IChainable
{
	void Append(IGraphicsPath path);

	void Append(IChainable other);

	bool Contains(IContentRenderer renderer);

	bool Accepts(IContentRenderer renderer);

	IChainable Clone();
}
