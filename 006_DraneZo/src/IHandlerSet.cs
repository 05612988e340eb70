/// <summary>
/// Visitor-style set of five Visit overloads, each chosen by the static type of the element.
/// </summary>
internal interface IHandlerSet
{
	void Visit(xeh element);

	void Visit(jyh element);

	void Visit(mzp element);

	void Visit(btb element);

	void Visit(mmj element);
}
