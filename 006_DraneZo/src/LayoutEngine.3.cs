/*
 * Rule visitor that returns an ArgbColor from Apply, can be cloned, and has a settable combiner
 * list.
 */
using System.Collections.Generic;

internal interface LayoutEngine : IRuleVisitor
{
	ArgbColor Apply(IRuleCollection appearanceProperties, IMatrixCombiner child);

	LayoutEngine Clone();

	List<IMatrixCombiner> Items();

	void Items(List<IMatrixCombiner> value);
}
