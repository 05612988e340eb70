/*
 * Produces a list of IRenderStyle layouts for an lrq source.
 */
using System.Collections.Generic;

internal interface ILayoutProvider
{
    List<IRenderStyle> GetLayouts(lrq source);
}
