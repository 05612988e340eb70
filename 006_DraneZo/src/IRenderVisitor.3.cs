/// <summary>
/// Visitor with one Visit overload each for acw, mhn, hxw, cif and ryi.
/// </summary>
internal interface IRenderVisitor
{
	void Visit(acw element);

	void Visit(mhn element);

	void Visit(hxw element);

	void Visit(cif element);

	void Visit(ryi element);
}
