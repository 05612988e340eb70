/*
 * Builds a list of results from animation timelines, using a provider of double values.
 */
using System.Collections.Generic;

internal interface IListBuilder
{
    List<bth> Build(List<IAnimationTimeline> timelines, IDoubleProvider provider);
}
