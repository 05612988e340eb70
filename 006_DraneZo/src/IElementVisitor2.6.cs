/// <summary>
/// Visitor with 36 Visit overloads, one per element type; the last one takes BoxRect. C# picks the
/// overload at compile time from the static type of the argument. A caller must therefore hold the
/// element as its exact type, for example a BoxRect variable, to reach the matching method. A value
/// typed as object matches no overload here.
/// </summary>
internal interface IElementVisitor2
{
	void Visit(nzk element);

	void Visit(noj element);

	void Visit(sem element);

	void Visit(rgf element);

	void Visit(yz element);

	void Visit(nf element);

	void Visit(ziq element);

	void Visit(sjp element);

	void Visit(hwj element);

	void Visit(iea element);

	void Visit(zou element);

	void Visit(hch element);

	void Visit(smf element);

	void Visit(tif element);

	void Visit(rno element);

	void Visit(cuc element);

	void Visit(wo element);

	void Visit(zri element);

	void Visit(fyr element);

	void Visit(nzc element);

	void Visit(zs element);

	void Visit(hqx element);

	void Visit(wgs element);

	void Visit(pum element);

	void Visit(ajq element);

	void Visit(qkj element);

	void Visit(cqj element);

	void Visit(bqj element);

	void Visit(unu element);

	void Visit(gwa element);

	void Visit(lie element);

	void Visit(ycb element);

	void Visit(ahe element);

	void Visit(rsw element);

	void Visit(iiv element);

	void Visit(BoxRect element);
}
