/*
 * Returns the IAnimationTimeline children for a given lqd as a List.
 */
using System.Collections.Generic;

internal interface ChildrenProvider
{
	List<IAnimationTimeline> GetChildren(lqd p0);
}
