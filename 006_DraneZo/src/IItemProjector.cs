/*
 * Projects a list of page sources into a list of results, given a clock.
 */
using System.Collections.Generic;

internal interface IItemProjector
{
	List<wut> Project(List<IPageSource> sources, IClock clock);
}
