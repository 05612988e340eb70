/*
 * Factory for layout nodes. The type that CreateContainer returns is the first argument of
 * CreateField, CreateItem and both CreateOption overloads.
 */
using System.Collections.Generic;

internal interface ElementBuilder
{
	void Build(qwd p0, List<ILayoutNode> p1);

	ILayoutNode Create(qwd p0);

	ic CreateContainer(qtr p0, hrc p1);

	vxt CreateBlock(qtr p0, mb p1);

	wqf CreateField(ic p0, rvs p1);

	ssi CreateItem(ic p0, ecr p1);

	ssj CreateOption(ic p0, qwc p1, zfd p2);

	ssj CreateOption(ic p0, qwc p1, aagl p2);
}
